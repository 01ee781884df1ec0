/*
 * Downloads the file to verify from DAV to a temp path obtained by passing the payload name, then
 * passes the path and name to the verifier delegate. It sends no reply itself and returns true.
 */
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    public class VerifySignHandler : AbstractSippMessageHandler<VerifySign>
    {
        public SignVerifier Verifier { get; set; }

        public VerifySignHandler() { }

        public VerifySignHandler(SignVerifier verifier)
        {
            Verifier = verifier;
        }

        protected override bool HandlePayload(SippMessage message, VerifySign payload, ISippClientContext context)
        {
            var tmpPath = context.GetTempHelper().GetTempFilePath(payload.Name);
            context.GetDavClient().GetAndDelete(payload.DavUrl, tmpPath);
            Serilog.Log.Information("Verifica firma {file} con nome {name}", tmpPath, payload.Name);
            Verifier(tmpPath, payload.Name);
            return true;
        }
    }
}
