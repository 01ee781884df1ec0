/*
 * Downloads a checked-out file to the testi folder at the payload's relative path and saves the
 * whole incoming message beside it as a .info.json file in the info folder. It then hands the file
 * to the Opener delegate. Both target paths must resolve inside their base folders before anything
 * is written. MirolorTestiWatcher and FileIdChangeHandler later read the saved JSON back.
 */
using Newtonsoft.Json;
using Serilog;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;
using System;
using System.IO;

namespace Mirolor.Sipp.Core.Handlers
{
    public class CheckoutFileHandler : AbstractSippMessageHandler<CheckoutFile>
    {
        public CheckoutFileOpener Opener { get; set; }

        public CheckoutFileHandler()
        {
        }

        public CheckoutFileHandler(CheckoutFileOpener opener)
        {
            Opener = opener;
        }

        protected override bool HandlePayload(SippMessage message, CheckoutFile payload, ISippClientContext context)
        {
            Log.Information("CheckoutFileHandler_handlePayload");
            string filePath = context.getMirolorTestiDir() + "\\" + payload.Percorso;
            string infoPath = context.getMirolorInfoDir() + "\\" + payload.Percorso + ".info.json";

            // A Percorso such as ..\x resolves outside the base folder, so the message is refused
            // before any folder or file is created.
            if (!IsWithin(filePath, context.getMirolorTestiDir()) || !IsWithin(infoPath, context.getMirolorInfoDir()))
            {
                Log.Warning("CheckoutFileHandler percorso non valido {percorso}", payload.Percorso);
                return false;
            }

            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            Directory.CreateDirectory(Path.GetDirectoryName(infoPath));

            context.GetDavClient().GetAndDelete(payload.DavUrl, filePath);

            Log.Information("CheckoutFileHandler Apro {file} con nome {name}, filePath {filePath} davurl {davurl}, operatoreId={operatoreid}, fileid={fileid}", filePath, payload.Name, payload.Percorso, payload.DavUrl, payload.OperatoreId, payload.FileId);

            var serializer = new JsonSippMessageSerializer();
            String sMessage = serializer.SerializeMessage(message);

            // The info file is written before Opener runs, so it already exists when the watcher
            // picks up edits to the opened file.
            File.WriteAllText(infoPath, sMessage);

            Opener(filePath, payload.Name);
            return true;
        }

        private static bool IsWithin(string path, string baseDir)
        {
            // The trailing separator keeps sibling folders from matching. For base C:\T the root
            // is C:\T\, so C:\T2\a fails and C:\T\a\b passes.
            var root = Path.GetFullPath(baseDir + "\\");
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
