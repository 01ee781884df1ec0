/*
 * Handles DeleteFile messages by passing the payload's Percorso and the client context to
 * DeleteFileHelper.deleteFileAndAccessors, returning its result unchanged.
 */
using Serilog;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    public class DeleteFileHandler : AbstractSippMessageHandler<DeleteFile>
    {
        public DeleteFileHandler()
        {
        }

        protected override bool HandlePayload(SippMessage message, DeleteFile payload, ISippClientContext context)
        {
            return DeleteFileHelper.deleteFileAndAccessors(payload.Percorso, context);
        }

    }

}
