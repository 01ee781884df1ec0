/*
 * Downloads a file from the DAV server to a temp path and hands it to an IFileSaver. When the
 * payload has a destination, SaveFileWithDestination receives it; otherwise SaveFileAskUser is
 * called with only the path and name.
 */
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;

namespace Mirolor.Sipp.Core.Handlers
{
    public class SaveFileHandler : AbstractSippMessageHandler<SaveFile>
    {
        public IFileSaver Saver { get; set; }

        public SaveFileHandler() { }

        public SaveFileHandler(IFileSaver saver)
        {
            Saver = saver;
        }

        protected override bool HandlePayload(SippMessage message, SaveFile payload, ISippClientContext context)
        {
            var tmpToOpenFilePath = context.GetTempHelper().GetTempFilePath(payload.Name);
            context.GetDavClient().GetAndDelete(payload.DavUrl, tmpToOpenFilePath);
            
            // HasDestination only checks for null, so a SaveDestination whose platform paths are
            // empty still takes this branch; placeholders such as ##TMP_DIR## are not resolved in
            // this handler.
            if(payload.HasDestination())
            {
                Serilog.Log.Information("Salvataggio con destinazione {file} con nome {name}", tmpToOpenFilePath, payload.Name);
                Saver.SaveFileWithDestination(tmpToOpenFilePath, payload.Name, payload.Destination);
            }
            else
            {
                Serilog.Log.Information("Salva {file} con nome {name}", tmpToOpenFilePath, payload.Name);
                Saver.SaveFileAskUser(tmpToOpenFilePath, payload.Name);
            }

            return true;
        }
    }
}
