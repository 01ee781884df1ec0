/*
 * Watches the testi folder tree and sends files edited after checkout back as CheckinFile
 * payloads. Each file testi\<sub>\name has mirrors in the info folder: name.info.json holds the
 * saved checkout message, and name.history.json holds the checksum of the last upload. A check-in
 * is scheduled 100 ms after a Changed event on an ordinary file, or after a lock file starting
 * with ~$ or .~lock is deleted. checkInFile copies the file to the backup folder, compares
 * checksums, then uploads or reports. Start calls Stop, which disposes the watcher and runs
 * resync, so every start also resyncs.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Serilog;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;
using Mirolor.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Mirolor.Sipp.Core.OSWatcher
{
    public class MirolorTestiWatcher : IMirolorTestiWatcher
    {
        private ISippClientContext context;
        /// <summary>
        /// Roots of the three mirrored folder trees, read once from the context; every path helper
        /// below builds on them.
        /// </summary>
        private String mirolorFilePath;
        private String mirolorInfoPath;
        private String infoSuffix;
        private String historySuffix;
        private String mirolorBackupPath;
        private FileSystemWatcher watcher;
        private ISippMessageSerializer serializer;
        private IsoDateTimeConverter dateTimeConverter;

        public MirolorTestiWatcher(ISippClientContext context, ISippMessageSerializer serializer)
        {
            this.context = context;
            this.mirolorFilePath = context.getMirolorTestiDir();
            this.mirolorInfoPath = context.getMirolorInfoDir();
            this.infoSuffix = ".info.json";
            this.historySuffix = ".history.json";
            this.mirolorBackupPath = context.getMirolorBackupDir();
            this.serializer = serializer;
            // The same converter is used for reading and for writing history files, so their dates
            // round-trip in one format.
            dateTimeConverter = new IsoDateTimeConverter { DateTimeFormat = "yyyy'-'MM'-'dd HH':'mm':'ss" };
        }

        public void Start()
        {
            Log.Information("MirolorTestiWatcher Start Watching " + mirolorFilePath);
            // Stop disposes any earlier watcher and runs resync, so starting also checks in
            // leftover files and prunes empty folders.
            Stop();

            Directory.CreateDirectory(mirolorFilePath);
            Log.Information("MirolorTestiWatcher mirolorInfoPath: " + mirolorFilePath);
            Directory.CreateDirectory(mirolorInfoPath);
            Log.Information("MirolorTestiWatcher mirolorBackupPath: " + mirolorBackupPath);
            Directory.CreateDirectory(mirolorBackupPath);

            watcher = new FileSystemWatcher();
            // Subdirectories are watched because checked-out files can sit in subfolders taken
            // from Percorso.
            watcher.IncludeSubdirectories = true;
            watcher.Path = mirolorFilePath;
            watcher.NotifyFilter = NotifyFilters.CreationTime
                                        | NotifyFilters.DirectoryName
                                        | NotifyFilters.FileName
                                        | NotifyFilters.LastWrite;

            // Deleted events go to the same handler, which tells them apart by ChangeType; created
            // and renamed events are not subscribed.
            watcher.Changed += new FileSystemEventHandler(OnChanged);
            watcher.Deleted += new FileSystemEventHandler(OnChanged);
            watcher.EnableRaisingEvents = true;
        }

        /**
       * fil e' il percorso completo del file sincronizzato, ma non checked out .../mirolorTesti/.....
       */
        private void OnChanged(Object source, FileSystemEventArgs e)
        {
            var fil = e.FullPath;
            var finfo = new FileInfo(fil);
            var name = finfo.Name;
            var wtyp = e.ChangeType;
            Log.Information("MirolorTestiWatcher changed {wct} fil: {fil} nome: {name}", wtyp, fil, e.Name);
            if (WatcherChangeTypes.Deleted.Equals(wtyp))
            {
                Log.Information("Deleted: " + name);
                // When a lock file disappears, every info file in that folder is checked in. The
                // work runs after a 100 ms delay on a continuation that is not awaited.
                if (name.StartsWith("~$") || name.StartsWith(".~lock"))
                {
                    Log.Information("MirolorTestiWatcher Rimosso File temporaneo principale  " + fil);
                    Task.Delay(100).ContinueWith(t => this.checkInFolder(fil));
                }
            }
            if (WatcherChangeTypes.Changed.Equals(wtyp))
            {
                // Names starting with ~ or ., and .tmp files, are skipped, so lock and temporary
                // files never trigger a check-in of themselves.
                if (!name.StartsWith("~") && !name.StartsWith(".") && !name.EndsWith(".tmp"))
                {
                    if (FileUtils.isFile(fil))
                    {
                        var isLocked = FileUtils.IsFileLocked(new FileInfo(fil));
                        Log.Information("MirolorTestiWatcher DOCX MODIFICATO " + fil + " isLockded=" + isLocked);
                        // Changed events pass false for requestFileDeleteOnSuccess, so unchanged
                        // content sends nothing. When one save raises several Changed events, the
                        // first upload writes the new history checksum and later events then
                        // compare equal and send nothing.
                        Task.Delay(100).ContinueWith(t => this.checkInFile(fil, false, fileInfo:null));
                    }
                }
            }
        }

        // fil = .../mirolorInfo.../fedra.xml.info.json
        // return .../mirolorTesti/... /fedra.xml
        private string getRealFile(string fil)
        {
            // Maps an info or history path back to its testi file by swapping roots and cutting
            // the suffix at its last occurrence. For example, doc.docx.info.json gives doc.docx
            // and notes.history.json gives notes.
            var subFolder = FileUtils.GetSubFolder(fil, mirolorInfoPath);
            var realFile = this.mirolorFilePath + "\\" + subFolder + "\\" + Path.GetFileName(fil);
            if (realFile.EndsWith(infoSuffix))
            {
                realFile = realFile.Substring(0, realFile.LastIndexOf(infoSuffix));
            }
            else if (realFile.EndsWith(historySuffix))
            {
                realFile = realFile.Substring(0, realFile.LastIndexOf(historySuffix));
            }
            return realFile;
        }

        private String getBackupFile(CheckoutFile checkoutFile)
        {
            // Backup names follow yyyyMMdd_HHmmss_<CodicePratica>_<FileId>_<Name>. Two check-ins
            // of one file within the same second give the same name, and File.Copy without
            // overwrite then throws into the catch of checkInFile.
            return mirolorBackupPath + "\\" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_" + checkoutFile.CodicePratica + "_" + checkoutFile.FileId + "_" + checkoutFile.Name;
        }

        private String getInfoFile(string fil)
        {
            var subFolder = FileUtils.GetSubFolder(fil, mirolorFilePath);
            // Reverse of getRealFile: keeps the subfolder under the info root and appends
            // .info.json (getHistoryFile appends .history.json instead).
            return mirolorInfoPath + "\\" + subFolder + "\\" + Path.GetFileName(fil) + infoSuffix;
        }

        private string getInfoDir(string fil)
        {
            return mirolorInfoPath + "\\" + FileUtils.GetSubFolder(fil, mirolorFilePath);
        }

        private string getHistoryFile(string fil)
        {
            var subFolder = FileUtils.GetSubFolder(fil, mirolorFilePath);
            return mirolorInfoPath + "\\" + subFolder + "\\" + Path.GetFileName(fil) + historySuffix;
        }

        private static void OnRenamed(Object source, RenamedEventArgs e)
        {
        }

        public void Stop()
        {
            Log.Information("MirolorTestiWatcher_Stop mirolorFilePath=" + mirolorFilePath);
            if (watcher != null)
            {
                watcher.EnableRaisingEvents = false;
                watcher.Changed -= this.OnChanged;
                watcher.Dispose();
                watcher = null;
            }
            // resync runs even when no watcher existed, which makes the first Start call resync as
            // well.
            resync();
        }

        /**
         * fil = .../mirolorTesti/... /lostsinfon/.info.json
         */
        private void checkInFolder(string fil)
        {
            try
            {
                Log.Information("MirolorTestiWatcher - checkInFolder " + fil + ", requestFileDeleteOnSuccess=");
                // fil is the deleted lock file, so its folder is mapped into the info tree, and
                // every entry there that is not a history file is checked in.
                String infoDir = getInfoDir(fil);
                DirectoryInfo directory = new DirectoryInfo(infoDir);
                foreach (FileInfo fileInfo in directory.GetFiles())
                {
                    if (!fileInfo.FullName.EndsWith(historySuffix))
                    {
                        var realFile = getRealFile(fileInfo.FullName);
                        // Deletion is requested only when FileUtils.IsFileLocked reports the real
                        // file as unlocked.
                        var requestFileDeleteOnSuccess = !FileUtils.IsFileLocked(new FileInfo(realFile));
                        this.checkInFile(realFile, requestFileDeleteOnSuccess, null);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors such as a missing info folder are logged and end the pass over this
                // folder.
                Log.Error(e, "Errore durante checkInFolder " + fil);
            }
        }

        /*
         * fil = file.pdf, presente ONLINE, non checkout, non cancellato
         */
        private void checkInFile(String realFile, bool requestFileDeleteOnSuccess, string fileInfo = null)
        {
            // fil = pdfqualsiasi.pdf
            try
            {

                // Every call in this class passes null for fileInfo, so the info path is always
                // derived from the real file.
                var infoFile = fileInfo ?? getInfoFile(realFile);
                HistoryItem history = null;

                Log.Information("MirolorTestWatcher checkInFile FOUND  " + infoFile);
                SippMessage sipmessage = serializer.DeserializeMessage(File.ReadAllText(infoFile));
                // The info file holds the message saved by CheckoutFileHandler. A payload of any
                // other type makes the cast throw, and the catch then abandons the check-in.
                CheckoutFile sourcePayload = (CheckoutFile)sipmessage.Payload;
                Log.Information("MirolorTestiWatcher checkInFile sourcePayload fileId= " + sourcePayload.FileId + " , CHECKOUT_ID=" + sourcePayload.CheckoutId);

                var historyFile = getHistoryFile(realFile);
                if (File.Exists(historyFile))
                {
                    Log.Information("MirolorTestWatcher checkInFile FOUND filHistory  " + historyFile);
                    history = JsonConvert.DeserializeObject<HistoryItem>(System.IO.File.ReadAllText(historyFile), dateTimeConverter);
                }
                else
                {
                    Log.Information("MirolorTestWatcher checkInFile NOT FOUND filHistory  " + historyFile);
                }

                var backupFile = getBackupFile(sourcePayload);
                Log.Information("MirolorTestiWatcher checkInFile backupFile = " + backupFile);

                Directory.CreateDirectory(Path.GetDirectoryName(backupFile));
                // The checksum and the upload use this copy rather than the live file, and the
                // copy stays in the backup folder afterwards.
                File.Copy(realFile, backupFile);

                var newChecksum = context.CalculateChecksum(backupFile);
                // The baseline is the history checksum when a history file exists, otherwise the
                // checksum recorded at checkout. After one upload, re-saving identical content
                // therefore compares equal.
                var origChecksum = history == null ? sourcePayload.Checksum : history.Checksum;
                if (newChecksum.Equals(origChecksum))
                {
                    // Unchanged content with a delete request sends a CheckinFile with a null
                    // DavUrl and equal Checksum and InitialChecksum; without the request, nothing
                    // is sent.
                    if (requestFileDeleteOnSuccess)
                    {
                        var subDir = FileUtils.GetSubFolder(realFile, context.getMirolorTestiDir());
                        var relativeFilePath = subDir + "\\" + Path.GetFileName(realFile);
                        Log.Information("MirolorTestiWatcher_delete_on_close realFile=" + realFile + ", subFolder=" + subDir + ", relativeFile=" + relativeFilePath);


                        CheckinFile checkinFile = new CheckinFile
                        {
                            CheckoutId = sourcePayload.CheckoutId,
                            DavUrl = null,
                            Name = Path.GetFileName(realFile),
                            FileId = sourcePayload.FileId,
                            Percorso = sourcePayload.Percorso,
                            FilePath = sourcePayload.Filepath,
                            CodicePratica = sourcePayload.CodicePratica,
                            OperatoreId = sourcePayload.OperatoreId,
                            Checksum = newChecksum,
                            InitialChecksum = origChecksum,
                            RequestFileDeleteOnSuccess = requestFileDeleteOnSuccess
                        };

                        context.SendPayload(checkinFile);
                    }
                }

                if (!newChecksum.Equals(origChecksum))
                { // se il file e' stato cambiato devo caricarlo e chiamare sipp; la chiusura senza modifiche e' gia' stata inviata sopra

                    // Changed content is uploaded from the backup copy and reported with the new
                    // URL, whether or not deletion was requested.
                    var url = context.GetDavClient().Put(backupFile);

                    Log.Information("MirolorTestiWatcher checkInFile sendPayload realFile=" + realFile + ", fileId= " + sourcePayload.FileId + ", percorso=" + sourcePayload.Percorso + ", checksum=" + newChecksum);
                    CheckinFile checkinFile = new CheckinFile
                    {
                        CheckoutId = sourcePayload.CheckoutId,
                        DavUrl = url,
                        Name = Path.GetFileName(realFile),
                        FileId = sourcePayload.FileId,
                        Percorso = sourcePayload.Percorso,
                        FilePath = sourcePayload.Filepath,
                        CodicePratica = sourcePayload.CodicePratica,
                        OperatoreId = sourcePayload.OperatoreId,
                        Checksum = newChecksum,
                        InitialChecksum = origChecksum,
                        RequestFileDeleteOnSuccess = requestFileDeleteOnSuccess
                    };
                    Log.Information("MirolorTestiWatcher checkInFile " + realFile + " oldChecksum=" + origChecksum + ", newChecksum=" + newChecksum + ", requestDelete=" + requestFileDeleteOnSuccess);
                    context.SendPayload(checkinFile);
                    Log.Information("MirolorTestiWatcher checkInFile DONE beforeHistory realFile=" + realFile + ", fileId= " + sourcePayload.FileId);



                    // solo quando viene correttamente inviato ONLINE, aggiorna history
                    HistoryItem newHistory = new HistoryItem();
                    // If Put or SendPayload throws, control reaches the catch before this point,
                    // so the old baseline stays and the next event retries the upload.
                    newHistory.Checksum = newChecksum;
                    newHistory.BackupName = backupFile;
                    newHistory.LogDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    Log.Information("MirolorTestWatcher checkInFile WRITE filHistory = " + historyFile);
                    var jsonString = JsonConvert.SerializeObject(newHistory, dateTimeConverter);
                    Log.Information("MirolorTestWatcher checkInFile WRITE filHistory json = " + jsonString);
                    File.WriteAllText(historyFile, jsonString);

                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Errore durante il checkIn del file {filePath}", realFile);
            }
        }

        /// <summary>
        /// Walks the tree breadth-first and yields files lazily, one folder at a time. Folders that
        /// cannot be listed are written to standard error and skipped without ending the walk. Each
        /// folder's files are read into an array before yielding, so a caller may delete the file
        /// just returned.
        /// </summary>
        private static IEnumerable<string> GetFiles(string path)
        {
            Queue<string> queue = new Queue<string>();
            queue.Enqueue(path);
            while (queue.Count > 0)
            {
                path = queue.Dequeue();
                try
                {
                    foreach (string subDir in Directory.GetDirectories(path))
                    {
                        queue.Enqueue(subDir);
                    }
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                }
                string[] files = null;
                try
                {
                    files = Directory.GetFiles(path);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                }
                if (files != null)
                {
                    for (int i = 0; i < files.Length; i++)
                    {
                        yield return files[i];
                    }
                }
            }
        }

        private static void DeleteEmptySubDirs(string dir)
        {
            // Prunes empty folders below dir but never removes dir itself. An exception in one
            // branch is swallowed so the other branches are still tried.
            foreach (var d in Directory.EnumerateDirectories(dir))
            {
                try { DeleteEmptyDirs(d); }
                catch (Exception) { }
            }
        }

        private static void DeleteEmptyDirs(string dir)
        {
            if (String.IsNullOrEmpty(dir))
                throw new ArgumentException(
                    "Starting directory is a null reference or an empty string",
                    "dir");

            try
            {
                // Children are handled first, so a folder emptied by removing its empty children
                // goes in the same pass. With a\b both empty, b is deleted first and then a.
                foreach (var d in Directory.EnumerateDirectories(dir))
                {
                    DeleteEmptyDirs(d);
                }

                var entries = Directory.EnumerateFileSystemEntries(dir);

                if (!entries.Any())
                {
                    try
                    {
                        // Access errors and already-removed folders are ignored, and the folder is
                        // left in place.
                        Directory.Delete(dir);
                    }
                    catch (UnauthorizedAccessException) { }
                    catch (DirectoryNotFoundException) { }
                }
            }
            catch (UnauthorizedAccessException) { }
        }

        /**
         * resync sulle folder
         * cancellazione delle info esistenti prive di file
         * checkin delle info esistenti con file
         */
        public void resync()
        {
            // Walks the info tree. Info and history files whose testi file is gone are deleted.
            // Info files whose testi file still exists are checked in, with deletion requested
            // when the file is not locked. History files whose testi file exists are left
            // unchanged.
            foreach (String fil in GetFiles(mirolorInfoPath))
            {
                Log.Information("Resync - trovato " + fil);
                var realFile = getRealFile(fil);
                if (!File.Exists(realFile))
                {
                    File.Delete(fil);
                }
                else if (fil.EndsWith(infoSuffix))
                {
                    var requestFileDeleteOnSuccess = !FileUtils.IsFileLocked(new FileInfo(realFile));
                    Log.Information("Resync - checkin " + realFile + " requestDeleteOnSucess=" + requestFileDeleteOnSuccess);
                    this.checkInFile(realFile, requestFileDeleteOnSuccess, null);
                }
            }
            // Empty folders are pruned only after all check-ins and deletions, so folders emptied
            // above are removed too.
            clearMirolor();
        }

        public bool IsDirectoryEmpty(string path)
        {
            return !Directory.EnumerateFileSystemEntries(path).Any();
        }

        public void clearMirolor()
        {
            // Each root is checked first because DeleteEmptySubDirs throws on a missing folder.
            if (Directory.Exists(mirolorInfoPath))
            {
                DeleteEmptySubDirs(mirolorInfoPath);
            }
            if (Directory.Exists(mirolorFilePath))
            {
                DeleteEmptySubDirs(mirolorFilePath);
            }

            // Path.GetDirectoryName yields the parent of each root, so these calls make sure the
            // parent folders exist; Start recreates the roots themselves.
            Directory.CreateDirectory(Path.GetDirectoryName(mirolorFilePath));
            Directory.CreateDirectory(Path.GetDirectoryName(mirolorInfoPath));
            Directory.CreateDirectory(Path.GetDirectoryName(mirolorBackupPath));


        }
    }
}
