using System;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    /// <summary>
    /// Applies the DAV settings received in the handshake and notifies the application of the
    /// connected user.
    /// </summary>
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
            // Without a DavUrl the DAV client keeps its previous configuration.
            if(payload?.DavUrl != null)
            {
                // new Uri throws UriFormatException if DavUrl is not an absolute URI.
                var config = new SimpleDavClientConfiguration()
                {
                    BaseAddress = new Uri(payload.DavUrl),
                    Username = payload.DavUsername,
                    Password = payload.DavPassword
                };
                context.GetDavClient().ConfigureClient(config);
            }
            // The arguments are username, DAV username and VnotName, while the delegate's
            // parameters are named mirolorUsername, vnotName and vnotDescription.
            HandshakeNotifier(payload.MirolorUsername, payload.DavUsername, payload.VnotName);
            Serilog.Log.Information("HANDSHAKE");
            return true;
        }
    }
}
