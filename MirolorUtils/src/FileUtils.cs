using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Mirolor.Utils
{
    public static class FileUtils
    {
        private static readonly char[] Separators = { '\\', '/' };

        /// <summary>La cartella che contiene gli assembly del programma</summary>
        public static string GetAssembliesPath() =>
            Path.GetDirectoryName(new Uri(typeof(FileUtils).Assembly.CodeBase).LocalPath);

        /// <summary>Legge tutto il file; <c>false</c> se non è leggibile</summary>
        public static bool TryReadAllLines(string path, out string content) =>
            CommonUtils.TryGetOrDefault(() => File.ReadAllText(path), out content, null);

        public static bool IsDirectoryEmpty(string path) => !Directory.EnumerateFileSystemEntries(path).Any();

        public static bool IsEquals(string path, string other) =>
            string.Equals(Normalize(path), Normalize(other), StringComparison.OrdinalIgnoreCase);

        /// <summary>Vero se <paramref name="path"/> sta dentro <paramref name="basePath"/></summary>
        public static bool IsSubpathOf(string path, string basePath) =>
            Normalize(path).StartsWith(Normalize(basePath) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);

        public static bool isFile(string path) => File.Exists(path);

        /// <summary>Vero se il file esiste ed è aperto in modo esclusivo da qualcun altro</summary>
        public static bool IsFileLocked(this FileInfo file)
        {
            try
            {
                using (file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
                return false;
            }
            catch (FileNotFoundException) { return false; }
            catch (DirectoryNotFoundException) { return false; }
            catch (IOException) { return true; }
            catch (UnauthorizedAccessException) { return true; }
        }

        /// <summary>
        /// La cartella del file relativa a <paramref name="root"/> ("" se il file sta nella radice, null se sta fuori)
        /// </summary>
        public static string GetSubFolder(this string path, string root)
        {
            var folder = Normalize(path);
            folder = folder.Substring(0, Math.Max(folder.LastIndexOf(Path.DirectorySeparatorChar), 0));
            var normalizedRoot = Normalize(root);
            if (IsEquals(folder, normalizedRoot)) return string.Empty;
            return IsSubpathOf(folder, normalizedRoot) ? folder.Substring(normalizedRoot.Length + 1) : null;
        }

        /// <summary>Sostituisce i caratteri non ammessi in un nome di file</summary>
        public static string CleanFileName(this string name) =>
            string.Join("_", name.Split(Path.GetInvalidFileNameChars().Concat(Separators).ToArray()));

        /// <summary>Rimuove le sotto-cartelle vuote, lasciando la cartella stessa</summary>
        public static void DeleteEmptySubfolders(this string path)
        {
            foreach (var dir in Directory.GetDirectories(path))
            {
                dir.DeleteEmptySubfolders();
                if (IsDirectoryEmpty(dir)) Directory.Delete(dir);
            }
        }

        public static void ThrowIfNull(this object value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
        }

        private static string Normalize(string path) =>
            Path.GetFullPath(string.Join(Path.DirectorySeparatorChar.ToString(), path.Split(Separators))).TrimEnd(Path.DirectorySeparatorChar);
    }
}
