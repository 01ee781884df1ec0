/*
 * Prepares a Fedra export in the "fedra" temp folder. FedraExportInfo builds the expected file
 * paths, and the handler downloads the before, export, script and pratica files plus every
 * attachment from their DAV URLs. It then calls the Exporter delegate with that info. Paths built
 * from payload text must stay inside the export root, and a failed check returns false before
 * Exporter runs. FedraExportInfo only combines the root folder with fixed names or with the Fedra
 * code.
 */
using Serilog;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;
using System;
using System.IO;

namespace Mirolor.Sipp.Core.Handlers
{
    public class ExportFedraHandler : AbstractSippMessageHandler<ExportFedra>
    {
        public FedraExporter Exporter { get; set; }

        public ExportFedraHandler()
        {
        }

        public ExportFedraHandler(FedraExporter exporter)
        {
            Exporter = exporter;
        }

        protected override bool HandlePayload(SippMessage message, ExportFedra payload, ISippClientContext context)
        {
            string exportRoot = context.GetTempHelper().GetTempFolder("fedra");

            Directory.CreateDirectory(exportRoot);

            Log.Information("Export fedra {codiceFedra} in {tmpPath}", payload.CodiceFedra, exportRoot);

            var exportInfo = new FedraExportInfo(payload.Notaio, payload.CodiceFedra, exportRoot);
            // Of the fixed paths, only the pratica path embeds payload text. Root T\fedra with
            // code 123 gives T\fedra\123.U3T.xml, while a code containing ..\ resolves outside the
            // root and is refused.
            if (!IsWithin(exportInfo.GetPraticaPath(), exportRoot))
            {
                Log.Warning("Export fedra: codice fedra non valido {codiceFedra}", payload.CodiceFedra);
                return false;
            }

            context.GetDavClient().GetAndDelete(payload.BeforeFileUrl, exportInfo.GetBeforePath());
            context.GetDavClient().GetAndDelete(payload.ExportFileUrl, exportInfo.GetExportPath());
            context.GetDavClient().GetAndDelete(payload.ScriptFileUrl, exportInfo.GetScriptPath());
            context.GetDavClient().GetAndDelete(payload.PraticaFileUrl, exportInfo.GetPraticaPath());

            foreach (var allegato in payload.Allegati)
            {
                // If allegato.Name is rooted, Path.Combine returns it unchanged, so the IsWithin
                // check below is what rejects it. A rejection mid-loop leaves earlier downloads on
                // disk and skips Exporter.
                var allegatoPath = Path.Combine(exportRoot, allegato.Name);
                if (!IsWithin(allegatoPath, exportRoot))
                {
                    Log.Warning("Export fedra: nome allegato non valido {name}", allegato.Name);
                    return false;
                }
                context.GetDavClient().GetAndDelete(allegato.DavUrl, allegatoPath);
            }

            Exporter(exportInfo);
            return true;
        }

        private static bool IsWithin(string path, string baseDir)
        {
            // The platform separator is appended to the root, so a sibling folder that only shares
            // the prefix does not count as inside.
            var root = Path.GetFullPath(baseDir + Path.DirectorySeparatorChar);
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }

    public class FedraExportInfo
    {
        public const string FedraBeforeName = "fedraBefore.xml";
        public const string FedraExportName = "fedraExport.xml";
        public const string FedraScriptName = "fedraScript.vbs";
        public string Notaio { get; private set; }
        public string CodiceFedra { get; private set; }
        public string RootFolderPath { get; private set; }

        public FedraExportInfo(string notaio, string codiceFedra, string rootPath)
        {
            Notaio = notaio;
            CodiceFedra = codiceFedra;
            RootFolderPath = rootPath;
        }

        public string GetBeforePath()
        {
            return Path.Combine(RootFolderPath, FedraBeforeName);
        }

        public string GetExportPath()
        {
            return Path.Combine(RootFolderPath, FedraExportName);
        }

        public string GetScriptPath()
        {
            return Path.Combine(RootFolderPath, FedraScriptName);
        }

        /// <summary>
        /// The file name is the Fedra code plus the .U3T.xml suffix, for example 123.U3T.xml.
        /// </summary>
        public string GetPraticaPath()
        {
            return Path.Combine(RootFolderPath, CodiceFedra + ".U3T.xml");
        }

        public string GetOutputPath()
        {
            return Path.Combine(RootFolderPath, "fedraOutput.out");
        }
    }
}
