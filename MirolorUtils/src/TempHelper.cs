using System;
using System.IO;

namespace Mirolor.Utils
{
    /// <summary>
    /// Cartelle datate sotto una radice: ogni richiesta riceve una cartella nuova, e all'avvio
    /// vengono rimosse quelle più vecchie di <c>daysTTL</c> giorni.
    /// </summary>
    public class TempHelper : ITempHelper
    {
        private readonly string rootPath;

        public TempHelper(string rootPath, int daysTTL)
        {
            // The full path is stored so that every folder handed out later is absolute.
            this.rootPath = Directory.CreateDirectory(rootPath).FullName;
            // Expired content is removed only here, once per instance.
            DatedFolders.Clean(this.rootPath, daysTTL);
        }

        public string GetRootTempPath() => rootPath;

        public string GetTempFolder(string sub = null) =>
            Directory.CreateDirectory(Path.Combine(DatedFolders.NewFolder(rootPath), sub ?? string.Empty)).FullName;

        /// <summary>
        /// Every call gets a fresh folder, so the same name never collides. The file itself is not
        /// created.
        /// </summary>
        public string GetTempFilePath(string name = null) =>
            Path.Combine(GetTempFolder(), string.IsNullOrWhiteSpace(name) ? Guid.NewGuid().ToString("N") + ".tmp" : name.CleanFileName());
    }

    /// <summary>
    /// Copie dei file in cartelle datate sotto una radice, rimosse dopo <c>daysTTL</c> giorni.
    /// </summary>
    public class Backupper : IBackupper
    {
        private readonly string rootPath;
        private readonly int daysTTL;

        public Backupper(string rootPath, int daysTTL)
        {
            this.rootPath = rootPath;
            this.daysTTL = daysTTL;
        }

        public string BackupFile(string path)
        {
            Directory.CreateDirectory(rootPath);
            // Cleanup runs before every backup, not only once.
            DatedFolders.Clean(rootPath, daysTTL);
            var copy = Path.Combine(DatedFolders.NewFolder(rootPath), Path.GetFileName(path));
            // Copy does not overwrite, which is why the target needs a fresh folder.
            File.Copy(path, copy);
            return copy;
        }
    }

    internal static class DatedFolders
    {
        private const string Format = "yyyyMMdd";

        internal static string NewFolder(string root) =>
            Directory.CreateDirectory(Path.Combine(root, DateTime.Now.ToString(Format), Guid.NewGuid().ToString("N"))).FullName;

        internal static void Clean(string root, int daysTTL)
        {
            // Age comes from each top-level folder's last write time, not from its name. With
            // daysTTL 0 the limit is today at midnight.
            var limit = DateTime.Today.AddDays(-daysTTL);
            foreach (var dir in new DirectoryInfo(root).GetDirectories())
            {
                if (dir.LastWriteTime < limit)
                {
                    // A folder that cannot be deleted is left in place and tried again at the next
                    // cleanup.
                    try { dir.Delete(true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
                }
            }
        }
    }
}
