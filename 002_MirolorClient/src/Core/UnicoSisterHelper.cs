/*
 * Leaves exactly one XML file in the configured folder. It empties an existing folder of every
 * file and subfolder, or creates the folder if it is missing, then copies the file in under the
 * given name.
 */
using Mirolor.Client.Config;
using System.IO;

namespace Mirolor.Client.Core
{
    sealed class UnicoSisterHelper
    {
        private readonly IClientConfiguration configuration;

        public UnicoSisterHelper(IClientConfiguration configuration)
            => this.configuration = configuration;

        public void SaveXmlToDesktopFolder(string xmlPath, string xmlName)
        {
            var folder = configuration.SisterFolderPath;
            if (Directory.Exists(folder))
            {
                var desktop = new DirectoryInfo(folder);
                // Everything already in the folder is deleted, so only the newly copied XML
                // remains.
                foreach (var file in desktop.GetFiles())
                {
                    file.Delete();
                }
                foreach (var subDir in desktop.GetDirectories())
                {
                    subDir.Delete(true);
                }
            }
            else
            {
                Directory.CreateDirectory(folder);
            }
            var toSave = Path.Combine(folder, xmlName);
            // Copy does not overwrite, which is fine here because the folder was just emptied.
            File.Copy(xmlPath, toSave);
        }
    }
}
