/*
 * Answers GetDatiCNS by calling the Retriever delegate, Base64-encoding the returned bytes and
 * sending them as RawData in a reply linked to the request's MessageId.
 */
using Serilog;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;
using System;

namespace Mirolor.Sipp.Core.Handlers
{
    public class GetDatiCNSHandler : AbstractSippMessageHandler<GetDatiCNS>
    {
        public DatiCNSRetriever Retriever { get; set; }

        public GetDatiCNSHandler()
        {
        }

        public GetDatiCNSHandler(DatiCNSRetriever retriever)
        {
            Retriever = retriever;
        }

        protected override Boolean HandlePayload(SippMessage message, GetDatiCNS payload, ISippClientContext context)
        {
            Log.Information("GetDatiCNS");

            var clipboard = Retriever();
            // Convert.ToBase64String throws on a null array, so the retriever must return a byte
            // array, possibly empty, for a reply to be sent.
            GetDatiCNSResponse response = new GetDatiCNSResponse
            {
                RawData = Convert.ToBase64String(clipboard)
            };

            var responseMsg = new SippMessage(response);
            responseMsg.ReplyOfId = message.MessageId;
            context.SendMessage(responseMsg);

            return true;
        }
    }
}
