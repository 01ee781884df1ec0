/*
 * Handles the handshake payload. When it carries a DAV URL, the context's DAV client is
 * reconfigured with that base address and the read-only credentials. Then the notifier gets the
 * Mirolor username and the station name.
 */
using System;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    public class MirolorHandshakeHandler : AbstractSippMessageHandler<MirolorHandshake>
    {
        public HandshakeNotifier HandshakeNotifier { get; set; }

        public MirolorHandshakeHandler() { }

        public MirolorHandshakeHandler(HandshakeNotifier notifier)
        {
            HandshakeNotifier = notifier;
        }

        protected override bool HandlePayload(SippMessage message, MirolorHandshake payload, ISippClientContext context)
        {
            // Without a DAV URL the DAV client keeps its previous configuration. new Uri throws
            // UriFormatException when the URL is not an absolute, well-formed address.
            if(payload?.DavUrl != null)
            {
                var config = new SimpleDavClientConfiguration()
                {
                    BaseAddress = new Uri(payload.DavUrl),
                    Username = payload.DavUsername,
                    Password = payload.DavPassword
                };
                context.GetDavClient().ConfigureClient(config);
            }
            // The payload carries no station description.
            HandshakeNotifier(payload.MirolorUsername, payload.VnotName, null);
            Serilog.Log.Information("HANDSHAKE");
            // Returning true marks the handshake as consumed.
            return true;
        }
    }
}
