/*
 * Starts a Google authorization flow by passing the payload URL and two callbacks to the Receiver
 * delegate, and whichever callback Receiver invokes sends the reply. OnSuccess replies with the
 * auth code and the redirect URI actually used. OnError replies with a GenericResponse of type
 * error.
 */
using Serilog;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;
using System;

namespace Mirolor.Sipp.Core.Handlers
{
    public class GoogleAuthHandler : AbstractSippMessageHandler<GoogleAuthCodeRequest>
    {
        public GoogleAuthReceiver Receiver { get; set; }

        public GoogleAuthHandler()
        {
        }

        public GoogleAuthHandler(GoogleAuthReceiver receiver)
        {
            Receiver = receiver;
        }

        protected override bool HandlePayload(SippMessage message, GoogleAuthCodeRequest payload, ISippClientContext context)
        {
            // The request id is captured so that a reply sent later from a callback still refers
            // to this request. HandlePayload returns true without waiting for either callback.
            var replyId = message.MessageId;
            Receiver(payload.Url, (authCode, realRedirectUri) => OnSuccess(context, replyId, authCode, realRedirectUri), (error) => OnError(context, replyId, error));
            return true;
        }

        public void OnSuccess(ISippClientContext context, String replyId, String authCode, String realRedirectUri)
        {
            var response = new GoogleAuthCodeResponse
            {
                AuthCode = authCode,
                RealRedirectUri = realRedirectUri
            };
            var responseMsg = new SippMessage(response) { ReplyOfId = replyId };
            context.SendMessage(responseMsg);
        }

        public void OnError(ISippClientContext context, String replyId, String error)
        {
            var response = new GenericResponse
            {
                Type = "error",
                Message = error
            };
            var responseMsg = new SippMessage(response) { ReplyOfId = replyId };
            context.SendMessage(responseMsg);
        }
    }
}
