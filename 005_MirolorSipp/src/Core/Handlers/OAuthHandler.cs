/*
 * Generic OAuth code exchange: the whole request payload and two callbacks go to the Receiver
 * delegate. ResponseSupplier turns the auth code and redirect URI into the typed response TRes,
 * and errors produce a GenericResponse of type error. Both replies carry the request's MessageId
 * as ReplyOfId.
 */
using Serilog;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;
using System;

namespace Mirolor.Sipp.Core.Handlers
{
    public class OAuthHandler<TReq, TRes> : AbstractSippMessageHandler<TReq>
        where TReq : OAuthCodeRequest
        where TRes : OAuthCodeResponse
    {
        public OAuthReceiver Receiver { get; }
        public Func<String, String, TRes> ResponseSupplier { get; }

        /// <summary>
        /// Both delegates are fixed here, since the properties have no setters.
        /// </summary>
        public OAuthHandler(OAuthReceiver receiver, Func<String, String, TRes> respSupplier)
        {
            Receiver = receiver;
            ResponseSupplier = respSupplier;
        }

        protected override bool HandlePayload(SippMessage message, TReq payload, ISippClientContext context)
        {
            var replyId = message.MessageId;
            // Returns true at once; replies are sent only when Receiver invokes one of the
            // callbacks.
            Receiver(payload, (authCode, realRedirectUri) => OnSuccess(context, replyId, authCode, realRedirectUri), (error) => OnError(context, replyId, error));
            return true;
        }

        public void OnSuccess(ISippClientContext context, String replyId, String authCode, String realRedirectUri)
        {
            TRes response = ResponseSupplier(authCode, realRedirectUri);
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
