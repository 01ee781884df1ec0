/*
 * Extracts the given archive into a fresh temp folder and opens the named entry file from it with
 * OpenHelper. indexName is a path relative to the archive root.
 */
using ICSharpCode.SharpZipLib.Zip;
using Mirolor.Client.Config;
using System.IO;
using System.Windows;

namespace Mirolor.Client.Core
{
    static class ProspettoScadenzeHelper
    {
        public static void OpenProspettoScadenze(string zipPath, string indexName)
        {
            var workDir = DependencyFactory.CreateTempHelper().GetTempFolder();
            Directory.CreateDirectory(workDir);

            var zip = new FastZip();
            zip.ExtractZip(zipPath, workDir, null);

            var indexFile = Path.Combine(workDir, indexName);
            OpenHelper.OpenFile(indexFile, indexName);
        }
    }
}
