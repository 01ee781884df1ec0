/*
 * Downloads the file at the payload's DAV URL to a temp path named after payload.Name, then passes
 * that path and the name to the SisterSender delegate. The download comes first so that the sender
 * receives a local file.
 */
using Serilog;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    public class InviaUnicoSisterHandler : AbstractSippMessageHandler<InviaUnicoSister>
    {
        public UnicoSisterSender SisterSender { get; set; }

        public InviaUnicoSisterHandler()
        {
        }

        public InviaUnicoSisterHandler(UnicoSisterSender sisterSender)
        {
            SisterSender = sisterSender;
        }

        protected override bool HandlePayload(SippMessage message, InviaUnicoSister payload, ISippClientContext context)
        {
            string filePath = context.
                    GetTempHelper().GetTempFilePath(payload.Name);
            context.GetDavClient().GetAndDelete(payload.DavUrl, filePath);
            Log.Information("Invia a sister {file} con nome {name}", filePath, payload.Name);
    
            // SisterSender must be set, because invoking a null delegate throws.
            SisterSender(filePath, payload.Name);
            return true;
        }
    }
}
