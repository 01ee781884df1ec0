/*
 * Downloads the file at the payload's DAV URL to a temp path named after payload.Name, logs it and
 * passes the path and name to the Opener delegate. Opener must be assigned first, because invoking
 * a null delegate throws.
 */
using Serilog;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    public class OpenFileHandler : AbstractSippMessageHandler<OpenFile>
    {
        public FileOpener Opener { get; set; }

        public OpenFileHandler()
        {
        }

        public OpenFileHandler(FileOpener opener)
        {
            Opener = opener;
        }

        protected override bool HandlePayload(SippMessage message, OpenFile payload, ISippClientContext context)
        {
            string filePath = context.GetTempHelper().GetTempFilePath(payload.Name);
            context.GetDavClient().GetAndDelete(payload.DavUrl, filePath);

            Log.Information("OpenFileHandler Apro {file} con nome {name}", filePath, payload.Name);
            Opener(filePath, payload.Name);
            return true;
        }
    }
}
