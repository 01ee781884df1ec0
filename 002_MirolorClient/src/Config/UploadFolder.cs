/*
 * Pairs a folder path with the FileType of the documents it holds, and stores the type in JSON as
 * its key through FileTypeJsonConverter. Identity rests on the path alone, so a set keeps one
 * entry per path whatever its type. GetDefaultFolders builds the starting set used for a new local
 * configuration.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Mirolor.Client.Config
{
    [Serializable]
    public class UploadFolder
    {
        public string FolderPath { get; set; }
        [JsonConverter(typeof(FileTypeJsonConverter))]
        public FileType Type { get; set; }


        /// <summary>
        /// Left empty for JSON deserialization; an instance made this way has a null path and type
        /// until the serializer fills them.
        /// </summary>
        public UploadFolder()
        {
        }

        /// <summary>
        /// Rejects a blank path or a null type with ArgumentNullException, so every folder built
        /// here has both.
        /// </summary>
        public UploadFolder(string path, FileType type)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException(nameof(path));
            }
            FolderPath = path;

            Type = type ?? throw new ArgumentNullException(nameof(type));
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !GetType().Equals(obj.GetType()))
            {
                return false;
            }

            UploadFolder other = (UploadFolder)obj;
            // Ordinal comparison, so paths that differ only in letter case or a trailing separator
            // count as different folders.
            return FolderPath == other.FolderPath;
        }

        public override int GetHashCode()
        {
            return FolderPath.GetHashCode();
        }

        public static ICollection<UploadFolder> GetDefaultFolders()
        {
            // Every default folder sits under "Transito MIROLOR Studio" on the current user's
            // desktop.
            var transferDir = System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetEnvironmentVariable("userprofile"), "Desktop"), "Transito MIROLOR Studio");

            var defaultFolders = new HashSet<UploadFolder>(new UploadFolder[]
            {
                new UploadFolder(System.IO.Path.Combine(transferDir, "Invia a MIROLOR Studio"), FileType.Generico),
                new UploadFolder(System.IO.Path.Combine(transferDir, "Documenti identificativi"), FileType.DocumentoIdentita),
                new UploadFolder(System.IO.Path.Combine(transferDir, "Dupli"), FileType.Duplo),
                new UploadFolder(System.IO.Path.Combine(transferDir, "Esiti voltura"), FileType.EsitoVoltura),
                new UploadFolder(System.IO.Path.Combine(transferDir, "Rapporto di verifica firma"), FileType.VerificaFirma),
                new UploadFolder(System.IO.Path.Combine(transferDir, "Visure"), FileType.VisuraGenerica),
                new UploadFolder(System.IO.Path.Combine(transferDir, "Ricevute"), FileType.RicevutaGenerica)
            });
            return defaultFolders;
        }
    }
}
