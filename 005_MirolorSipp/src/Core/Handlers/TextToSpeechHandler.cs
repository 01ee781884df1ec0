/*
 * Downloads the text file from DAV to a temp path obtained by passing the payload name. It then
 * gives that path and the name to the reader delegate and returns true, so the message is
 * consumed.
 */
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    public class TextToSpeechHandler : AbstractSippMessageHandler<TextToSpeech>
    {
        public TextToSpeechReader Reader { get; set; }

        public TextToSpeechHandler() { }

        public TextToSpeechHandler(TextToSpeechReader reader)
        {
            Reader = reader;
        }

        protected override bool HandlePayload(SippMessage message, TextToSpeech payload, ISippClientContext context)
        {
            var tmpPath = context.GetTempHelper().GetTempFilePath(payload.Name);
            context.GetDavClient().GetAndDelete(payload.DavUrl, tmpPath);
            Serilog.Log.Information("Avvia lettura vocale di {tmpFile} con nome {name}", tmpPath, payload.Name);
            Reader(tmpPath, payload.Name);
            return true;
        }
    }
}
