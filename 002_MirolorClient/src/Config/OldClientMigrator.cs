/*
 * Copies printers and upload folders from a legacy JSON file in the user's home folder into a new
 * configuration. Migrate reads the file into OldConfig, then converts printers before folders.
 * Each list replaces the target's list only when the legacy list has entries, and entries that
 * cannot be converted are logged and left out. Any exception during reading or converting is
 * logged and swallowed, so a damaged legacy file does not stop creation of the new configuration,
 * though a list already copied stays in place.
 */
using Newtonsoft.Json;
using Mirolor.Utils;
using System.Collections.Generic;
using System.IO;

namespace Mirolor.Client.Config
{
    static class OldClientMigrator
    {
        public static void Migrate(IClientConfiguration newConfig)
        {
            try
            {
                // HOMEPATH holds no drive letter, so HOMEDRIVE goes before it.
                string legacyFile = System.IO.Path.Combine(System.Environment.GetEnvironmentVariable("HOMEDRIVE") + System.Environment.GetEnvironmentVariable("HOMEPATH"), "Mirolor", "wsdav.conf");
                if (File.Exists(legacyFile))
                {
                    Serilog.Log.Information("Migro vecchia configurazione: {path}", legacyFile);
                    OldConfig oldConfig = JsonConvert.DeserializeObject<OldConfig>(File.ReadAllText(legacyFile));

                    MigratePrinters(oldConfig, newConfig);
                    MigrateUploadFolders(oldConfig, newConfig);
                }
                else
                {
                    Serilog.Log.Information("Non ci sono vecchie configurazioni da migrare");
                }

            } catch (System.Exception e)
            {
                Serilog.Log.Error(e, "Errore durante la migrazione delle vecchie configurazioni");
            }
        }

        private static void MigrateUploadFolders(OldConfig oldConfig, IClientConfiguration newConfig)
        {
            // The null-conditional makes a null oldConfig, as a legacy file holding only null
            // would produce, compare as false and skip this step.
            if (oldConfig?.monitoredFolders.Count > 0)
            {
                Serilog.Log.Information("Migro le vecchie cartelle di caricamento");

                // A HashSet keyed by UploadFolder equality, so when two legacy entries share a
                // path only the first is kept.
                var newFoldersList = new HashSet<UploadFolder>();
                foreach (OldUploadFolder oldFolder in oldConfig.monitoredFolders)
                {
                    UploadFolder newFolder = oldFolder.ToNewUploadFolder();
                    if (newFolder != null)
                    {
                        newFoldersList.Add(newFolder);
                    }
                    else
                    {
                        Serilog.Log.Warning("Impossibile migrare la cartella {path} di tipo {type}", oldFolder.directory, oldFolder.type);
                    }
                }

                // Replaces rather than merges, so the default folders set before migration are
                // dropped.
                newConfig.UploadFolders = newFoldersList;
            }
        }

        private static void MigratePrinters(OldConfig oldConfig, IClientConfiguration newConfig)
        {
            if (oldConfig?.printers.Count > 0)
            {
                Serilog.Log.Information("Migro le vecchie stampanti");

                // Printer equality is by Id, so when a legacy id repeats only the first printer is
                // kept.
                var newPrintersList = new HashSet<Printer>();
                foreach (OldPrinter oldPrinter in oldConfig.printers)
                {
                    Printer newPrinter = oldPrinter.ToNewPrinter();
                    if (newPrinter != null)
                    {
                        newPrintersList.Add(newPrinter);
                    } 
                    else
                    {
                        Serilog.Log.Warning("Impossibile migrare la stampante {id}", oldPrinter.id);
                    }
                }

                // Goes through the Printers setter, which on the local configuration stores into
                // PrintersConfig.
                newConfig.Printers = newPrintersList;
            }
        }
    }

    /// <summary>
    /// Property names mirror the legacy JSON keys; the lists start empty, so missing keys read as
    /// no entries.
    /// </summary>
    class OldConfig
    {
        public ICollection<OldPrinter> printers { get; set; } = new List<OldPrinter>();
        public ICollection<OldUploadFolder> monitoredFolders { get; set; } = new List<OldUploadFolder>();
    }

    class OldPrinter
    {
        public string id { get; set; }
        public string name { get; set; }
        public string customName { get; set; }
        public bool defaultPrinter { get; set; }
        public int autoPrintTimeout { get; set; }
        public bool hidden { get; set; }

        internal Printer ToNewPrinter()
        {
            var printer = new Printer(id)
            {
                Name = name,
                CustomName = customName,
                IsDefault = defaultPrinter,
                IsHidden = hidden
            };
            
            // A timeout of zero or below leaves AutoPrintTimeout null, so IsAutoPrint is false for
            // that printer.
            if(autoPrintTimeout > 0)
            {
                printer.AutoPrintTimeout = autoPrintTimeout;
            }

            return printer;
        }
    }

    class OldUploadFolder
    {
        public string directory { get; set; }
        public string type { get; set; }

        /// <summary>
        /// Tries the current keys first, ignoring case, then the legacy prefixes. "RICEVUTA_X" maps
        /// to RicevutaGenerica, while "ricevuta_x" matches neither because StartsWith here is
        /// case-sensitive, so it gives null. A blank directory also gives null.
        /// </summary>
        public UploadFolder ToNewUploadFolder()
        {
            FileType newType = FileType.FromSippType(type);
            if(newType == null)
            {
                newType = GetLegacyTypes(type);
            }

            if(newType != null && !string.IsNullOrWhiteSpace(this.directory))
            {
                // The directory and the platform separator go through StringUtils.AppendIfMissing
                // before the result is used as FolderPath.
                return new UploadFolder(Mirolor.Utils.StringUtils.AppendIfMissing(this.directory, Path.DirectorySeparatorChar), newType);
            }
            
            return null;
        }

        private FileType GetLegacyTypes(string type)
        {
            if (type.StartsWith("RICEVUTA_"))
            {
                return FileType.RicevutaGenerica;
            }
            else if (type.StartsWith("VISURA_"))
            {
                return FileType.VisuraGenerica;
            }

            return null;
        }
    }
}
