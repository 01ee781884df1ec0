/*
 * Answers a GetClipboard request. It reads the clipboard through the ClipboardRetriever delegate,
 * uploads the text with the DAV client's PutText and replies with the data type and the returned
 * URL. ClipboardContent is the immutable pair the retriever returns.
 */
using Serilog;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    public class GetClipboardHandler : AbstractSippMessageHandler<GetClipboard>
    {
        public ClipboardRetriever ClipboardRetriever { get; set; }

        public GetClipboardHandler()
        {
        }

        public GetClipboardHandler(ClipboardRetriever clipboard)
        {
            ClipboardRetriever = clipboard;
        }

        protected override bool HandlePayload(SippMessage message, GetClipboard payload, ISippClientContext context)
        {
            Log.Information("GetClipboard");

            var clipboard = ClipboardRetriever();
            // When the retriever returns null, no reply is sent, but the method still returns
            // true.
            if (clipboard != null)
            {
                var contentFileUrl = context.GetDavClient().PutText(clipboard.Content);
                GetClipboardResponse response = new GetClipboardResponse
                {
                    DataType = clipboard.DataType,
                    ContentFileUrl = contentFileUrl
                };

                // ReplyOfId links the response to the request's MessageId.
                var responseMsg = new SippMessage(response) { ReplyOfId = message.MessageId };
                context.SendMessage(responseMsg);
            }

            return true;
        }
    }

    public class ClipboardContent
    {
        public string DataType { get; private set; }
        public string Content { get; private set; }

        public ClipboardContent(string dataType, string content)
        {
            DataType = dataType;
            Content = content;
        }
    }
}
