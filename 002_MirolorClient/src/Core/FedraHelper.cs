/*
 * Runs an export in an external desktop program. It patches two script input files and then
 * launches the script host with a quoted argument list. ExportPraticaFedra first finds the
 * program's install folder, then rewrites placeholders in the export and before files, and only
 * then builds the command line and starts WScript. The files must be patched before the launch,
 * because the script is started on those paths. The only state kept is the configuration, which is
 * read for the debug flag.
 */
using Mirolor.Client.Config;
using Mirolor.Client.Properties;
using Mirolor.Sipp.Core.Handlers;
using Mirolor.Utils;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using RawPrint;
using Mirolor.Client.Ui;

namespace Mirolor.Client.Core
{
    [Obsolete]
    class FedraHelper
    {
        private readonly IClientConfiguration configuration;

        public FedraHelper(IClientConfiguration configuration)
            => this.configuration = configuration;

        public void ExportPraticaFedra(FedraExportInfo toExport)
        {
            // Throws InvalidOperationException when no candidate executable exists, so in that
            // case nothing is patched or launched.
            var fedraFolder = GetOrFindFedraPath();
            var allegatiFolder = "";

            FixFile(toExport.GetExportPath(), toExport.RootFolderPath, fedraFolder, allegatiFolder);
            FixFile(toExport.GetBeforePath(), toExport.RootFolderPath, fedraFolder, allegatiFolder);

            var command = new StringBuilder();
            // Argument positions are fixed: script path, an optional dbg token, install folder,
            // export path, output path, code, Notaio, before path, attachments folder. Adding dbg
            // shifts every later argument by one.
            command.Append(QuoteArgument(toExport.GetScriptPath()) + " ");

            if (configuration.DebugEnabled) command.Append("dbg ");

            command.Append(QuoteArgument(fedraFolder) + " ");
            command.Append(QuoteArgument(toExport.GetExportPath()) + " ");
            command.Append(QuoteArgument(toExport.GetOutputPath()) + " ");
            command.Append(QuoteArgument(toExport.CodiceFedra) + " ");
            // Spaces become '#', so a Notaio of "A B" is passed as "A#B". A null Notaio throws
            // here.
            command.Append(QuoteArgument(toExport.Notaio.Replace(" ", "#")) + " ");
            command.Append(QuoteArgument(toExport.GetBeforePath()) + " ");
            command.Append(QuoteArgument(allegatiFolder) + " ");
            Serilog.Log.Debug("Fedra command: {fedraCommand}", command);
            ExecuteCommand(command.ToString());
        }

        /// <summary>
        /// Quotes one argument by the Windows command-line rules. A null argument becomes an empty
        /// quoted string. Example: a\b"c\ becomes "a\b\"c\\".
        /// </summary>
        private static string QuoteArgument(string arg)
        {
            var sb = new StringBuilder("\"");
            var backslashes = 0;
            foreach (var c in arg ?? "")
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                // Before a quote, n pending backslashes become 2n+1: n escaped backslashes plus
                // one that escapes the quote. Before any other character the n backslashes pass
                // through unchanged.
                sb.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                backslashes = 0;
                sb.Append(c);
            }
            // A trailing run is doubled so that the closing quote added next is not escaped.
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        /// <summary>
        /// Probes the candidates in order and returns the folder of the first executable found. If
        /// both program folders hold it, the SpecialFolder.ProgramFiles one wins over
        /// ProgramFilesX86.
        /// </summary>
        private string GetOrFindFedraPath()
        {
            var tail = "Infocamere\\Fedra Plus 6\\newFedra.exe";

            var fedraPaths = new[]
            {
                "",
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), tail),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), tail), 
                Path.Combine(@"C:\", tail), 
            };
            foreach (var fedraPath in fedraPaths)
            {
                if (File.Exists(fedraPath))
                {
                    var fedraFolder = new FileInfo(fedraPath);
                    return fedraFolder.DirectoryName;
                }
            }
            throw new InvalidOperationException(Resources.ErrFedraNotFound);
        }

        /// <summary>
        /// Rewrites the file in place, reading and writing it as ISO-8859-15 so that non-ASCII
        /// bytes round-trip. Each %...% placeholder is replaced by its path after AppendIfMissing
        /// with the directory separator.
        /// </summary>
        private static void FixFile(string pathToFix, string rootFolderPath,
            string fedraPath, string allegatiPath)
        {
            var encoding = Encoding.GetEncoding("ISO-8859-15");
            // Replace jokers
            var fileContent = new StringBuilder(File.ReadAllText(pathToFix, encoding));
            fileContent.Replace("%tmp%", rootFolderPath.AppendIfMissing(Path.DirectorySeparatorChar));
            fileContent.Replace("%fedra.install%", fedraPath.AppendIfMissing(Path.DirectorySeparatorChar));
            fileContent.Replace("%fedra.allegati%", allegatiPath.AppendIfMissing(Path.DirectorySeparatorChar));

            File.WriteAllText(pathToFix, fileContent.ToString(), encoding);
        }

        /// <summary>
        /// The window is hidden and Process.Start returns at once, so ExportPraticaFedra neither
        /// waits for the script nor sees its exit code.
        /// </summary>
        private static void ExecuteCommand(string command)
        {
            var startInfo = new ProcessStartInfo("WScript", command)
            {
                CreateNoWindow = true,
                UseShellExecute = true,
                WindowStyle = ProcessWindowStyle.Hidden,
            };
            Process.Start(startInfo);
        }

    }
}
