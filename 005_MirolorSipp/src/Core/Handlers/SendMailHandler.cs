/*
 * Sends a mail on request. The MIME file is downloaded from DAV to a temp path and passed, with
 * the server config and credentials, to the MailSender delegate. A success GenericResponse linked
 * by ReplyOfId is then sent as the reply.
 */
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    public class SendMailHandler : AbstractSippMessageHandler<SendMail>
    {
        public MailSender MailSender { get; set; }

        public SendMailHandler() { }

        public SendMailHandler(MailSender mailSender)
        {
            MailSender = mailSender;
        }

        protected override bool HandlePayload(SippMessage message, SendMail payload, ISippClientContext context)
        {
            try
            {
                Serilog.Log.Information("Invio mail");
                string tmpFile = context.GetTempHelper().GetTempFilePath();
                context.GetDavClient().GetAndDelete(payload.MimeFileUrl, tmpFile);
                MailSender(tmpFile, payload.ServerConfig, payload.Credentials);
                var response = new GenericResponse
                {
                    Type = "success",
                    Message = "Mail inviata con successo"
                };
                var toSend = new SippMessage(response) { ReplyOfId = message.MessageId };
                Serilog.Log.Information("Mail inviata");
                context.SendMessage(toSend);
                return true;
            }
            catch(System.Exception e)
            {
                // Any failure here, whether in the download, the sending or the success reply
                // itself, produces an error reply whose message is "Errore: " plus the exception
                // text, e.g. "Errore: timeout". The exception is then rethrown, so HandlePayload
                // returns no value and the caller of HandleMessage sees it.
                var toSend = new SippMessage(new GenericResponse { Type = "error", Message = "Errore: " + e.Message }){ ReplyOfId = message.MessageId };
                context.SendMessage(toSend);
                throw e;
            }
        }
    }
}
