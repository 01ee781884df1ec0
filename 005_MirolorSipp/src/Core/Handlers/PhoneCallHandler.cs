/*
 * Handles a phone call request: it logs the number, passes it to the Caller delegate and returns
 * true so the message is consumed.
 */
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    public class PhoneCallHandler : AbstractSippMessageHandler<PhoneCall>
    {
        public PhoneCaller Caller { get; set; }

        public PhoneCallHandler() { }

        public PhoneCallHandler(PhoneCaller caller)
        {
            Caller = caller;
        }

        protected override bool HandlePayload(SippMessage message, PhoneCall payload, ISippClientContext context)
        {
            Serilog.Log.Information("Telefona {number}", payload.PhoneNumber);
            Caller(payload.PhoneNumber);
            return true;
        }
    }
}
