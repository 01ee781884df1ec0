/*
 * Handles OpenTeamviewer by logging and invoking the parameterless Opener delegate; no payload
 * field is used. Opener must be set before a message arrives, because calling a null delegate
 * throws.
 */
using Serilog;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    public class OpenTeamviewerHandler : AbstractSippMessageHandler<OpenTeamviewer>
    {
        public TeamviewerOpener Opener { get; set; }

        public OpenTeamviewerHandler()
        {
        }

        public OpenTeamviewerHandler(TeamviewerOpener opener)
        {
            Opener = opener;
        }

        protected override bool HandlePayload(SippMessage message, OpenTeamviewer payload, ISippClientContext context)
        {

            Log.Information("Apri teamviewer");
            Opener();
            return true;
        }
    }
}
