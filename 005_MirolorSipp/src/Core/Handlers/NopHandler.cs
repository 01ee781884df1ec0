/*
 * Handles Nop messages by logging their arrival and returning true; the payload is not read.
 */
using Serilog;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    public class NopHandler : AbstractSippMessageHandler<Nop>
    {
        protected override bool HandlePayload(SippMessage message, Nop payload, ISippClientContext context)
        {
            Log.Information("Ricevuto Nop");
            return true; 
        }
    }
}
