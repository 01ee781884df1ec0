/*
 * Unpacks an application archive into a fresh temp folder, then unpacks the data archive into the
 * "data" subfolder of that folder. Finally it opens index.html from the temp folder with
 * OpenHelper, so each call works in its own folder.
 */
using ICSharpCode.SharpZipLib.Zip;
using Mirolor.Client.Config;
using System.IO;
using System.Windows;

namespace Mirolor.Client.Core
{
    static class PresentazioneAttoHelper
    {
        private const string IndexName = "index.html";

        public static void OpenPresentazioneAtto(string appZipPath, string dataZipPath)
        {
            var workDir = DependencyFactory.CreateTempHelper().GetTempFolder();
            Directory.CreateDirectory(workDir);

            var zip = new FastZip();
            zip.ExtractZip(appZipPath, workDir, null);

            var dataFolderPath = Path.Combine(workDir, "data");
            zip.ExtractZip(dataZipPath, dataFolderPath, null);

            // index.html is expected at the root of the application archive.
            var indexFile = Path.Combine(workDir, IndexName);
            OpenHelper.OpenFile(indexFile, IndexName);
        }
    }
}
