/*
 * Downloads the DAV file named in the payload to a temp path. It then opens that file through the
 * opener delegate together with the index name, which is passed through unchanged.
 */
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    public class ProspettoScadenzeHandler : AbstractSippMessageHandler<ProspettoScadenze>
    {
        public ProspettoScadenzeOpener Opener { get; set; }

        public ProspettoScadenzeHandler() { }

        public ProspettoScadenzeHandler(ProspettoScadenzeOpener opener)
        {
            Opener = opener;
        }

        protected override bool HandlePayload(SippMessage message, ProspettoScadenze payload, ISippClientContext context)
        {
            var tmpPath = context.GetTempHelper().GetTempFilePath();
            // The opener runs only after this download call returns, so it is given a local path
            // rather than a URL.
            context.GetDavClient().GetAndDelete(payload.DavUrl, tmpPath);
            Serilog.Log.Information("Prospetto scadenze {file} con indice {indexName}", tmpPath, payload.IndexName);
            Opener(tmpPath, payload.IndexName);
            return true;
        }
    }
}
