/*
 * Handles BrowseTo messages by logging the payload URL, passing it to the Opener delegate and
 * returning true.
 */
using Serilog;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    public class BrowseToHandler : AbstractSippMessageHandler<BrowseTo>
    {
        public UrlOpener Opener { get; set; }

        public BrowseToHandler()
        {
        }

        public BrowseToHandler(UrlOpener opener)
        {
            Opener = opener;
        }

        protected override bool HandlePayload(SippMessage message, BrowseTo payload, ISippClientContext context)
        {
            Log.Information("Browse to: {url}", payload.Url);
            // Opener must be assigned before a message arrives, because invoking a null delegate
            // throws.
            Opener(payload.Url);
            return true;
        }
    }
}
