/*
 * Answers a PCT login request. The authenticator delegate turns the payload's codice fiscale into
 * an OTPLogin, and its type, user and password are copied into a PctLoginResponse that is sent as
 * the reply. Any exception yields an error GenericResponse instead.
 */
using Serilog;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    public class PctLoginHandler : AbstractSippMessageHandler<PctLogin>
    {
        public PctAuthenticator Authenticator { get; set; }

        public PctLoginHandler() { }

        public PctLoginHandler(PctAuthenticator authenticator)
        {
            Authenticator = authenticator;
        }

        protected override bool HandlePayload(SippMessage message, PctLogin payload, ISippClientContext context)
        {
            Log.Information("Autenticazione PCT con codice fiscale {codiceFiscale}", payload.CodiceFiscale);
            // An exception thrown by context.SendMessage for the success reply is also caught
            // below, so a second, error reply is attempted.
            try
            {
                var otp = Authenticator(payload.CodiceFiscale);
                var response = new PctLoginResponse
                {
                    Type = otp.Type,
                    User = otp.User,
                    Passwd = otp.Passwd
                };
                var toSend = new SippMessage(response) { ReplyOfId = message.MessageId };
                context.SendMessage(toSend);
            }
            catch (System.Exception exception)
            {
                Log.Error(exception, "Errore durante il recupero dell'OTP Notartel");
                var response = new GenericResponse
                {
                    Message = "Errore durante il recupero dell'OTP Notartel",
                    Type = "error"
                };
                var toSend = new SippMessage(response) { ReplyOfId = message.MessageId };
                context.SendMessage(toSend);
            }
            // Returns true on both paths, so by the handler contract a failed login is deleted,
            // not retried.
            return true;
        }
    }

    /// <summary>
    /// Result shape of PctAuthenticator; its three values are copied unchanged into
    /// PctLoginResponse.
    /// </summary>
    public class OTPLogin
    {
        public string Type { get; set; }
        public string User { get; set; }
        public string Passwd { get; set; }
    }
}
