/*
 * Replaces the FileId stored in a checked-out file's .info.json. It reads the saved message, sets
 * the CheckoutFile payload's FileId to NewFileId and writes the message back. It returns false
 * when the path leaves the info folder or when no info file exists.
 */
using Serilog;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;
using System;
using System.IO;

namespace Mirolor.Sipp.Core.Handlers
{
    public class FileIdChangeHandler : AbstractSippMessageHandler<FileIdChange>
    {
        public FileIdChangeHandler()
        {
        }

        protected override bool HandlePayload(SippMessage message, FileIdChange payload, ISippClientContext context)
        {
            Log.Information("FileIdChangeHandler_handlePayload");

            string infoPath = context.getMirolorInfoDir() + "\\" + payload.Percorso + ".info.json";

            if (!IsWithin(infoPath, context.getMirolorInfoDir()))
            {
                Log.Warning("FileIdChangeHandler percorso non valido {percorso}", payload.Percorso);
                return false;
            }

            Directory.CreateDirectory(Path.GetDirectoryName(infoPath));

            if (File.Exists(infoPath))
            {
                JsonSippMessageSerializer serializer = new JsonSippMessageSerializer();
                SippMessage sipmessage = serializer.DeserializeMessage(File.ReadAllText(infoPath));

                // The stored payload must be a CheckoutFile, as CheckoutFileHandler writes it; any
                // other payload type makes this cast throw.
                CheckoutFile  checkoutFile= (CheckoutFile) sipmessage.Payload;
                checkoutFile.FileId = payload.NewFileId;

                String sMessage = serializer.SerializeMessage(sipmessage);
                File.WriteAllText(infoPath, sMessage);
                return true;
            }

            return false;
        }

        private static bool IsWithin(string path, string baseDir)
        {
            // Uses the same containment rule as CheckoutFileHandler: a trailing backslash on the
            // base ensures only paths below it pass.
            var root = Path.GetFullPath(baseDir + "\\");
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
