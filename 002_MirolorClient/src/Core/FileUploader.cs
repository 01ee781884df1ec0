/*
 * Uploads files dropped into configured folders to the remote service. StartUploader creates a
 * fresh job queue, one FolderWatcher per upload folder feeding jobs.Add, and one background thread
 * running ProcessJobs. That thread takes jobs in arrival order and skips unwanted files. For each
 * accepted file it uploads through the client's DAV client, sends an UploadFile payload describing
 * it, backs it up, and then deletes it and any empty subfolders. StopUploader stops the watchers
 * and cancels the token, which ends the consumer loop; IsRunning reports whether the loop is still
 * alive.
 */
using Mirolor.Client.Config;
using Mirolor.Client.Properties;
using Mirolor.Sipp.Api.Payloads;
using Mirolor.Sipp.Core;
using Mirolor.Utils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Mirolor.Client.Core
{
    class FileUploader : IFileUploader, IDisposable
    {
        private readonly IBackupper backupper;
        private readonly IClientConfiguration configuration;

        /// <summary>
        /// Set by StartUploader and cleared by StopUploader. ProcessJobs reads these fields
        /// directly.
        /// </summary>
        private ISippClientContext client;
        private BlockingCollection<FileUploadJob> jobs;
        private CancellationTokenSource cancellationToken;
        private readonly ICollection<FolderWatcher> watchers = new List<FolderWatcher>();
        private bool isRunning;

        public FileUploader(IBackupper backupper, IClientConfiguration configuration)
        {
            this.backupper = backupper;
            this.configuration = configuration;
        }

        public void StartUploader(ISippClientContext client)
        {
            // Stopping first means a restart tears down the old watchers and cancels the old
            // consumer before new ones are created.
            StopUploader();

            this.client = client;
            jobs = new BlockingCollection<FileUploadJob>();
            cancellationToken = new CancellationTokenSource();
            var jobsHandlerThread = new Thread(ProcessJobs) { IsBackground = true };

            foreach (var dir in configuration.UploadFolders)
            {
                // Creating the folder first gives the watcher an existing path even on first run.
                Directory.CreateDirectory(dir.FolderPath);
                // jobs.Add is the processor delegate. Watcher events therefore enqueue from their
                // own threads, while a single consumer dequeues.
                var watcher = new FolderWatcher(dir.FolderPath, dir.Type, jobs.Add);
                watchers.Add(watcher);
                Task.Run(watcher.StartWatcher);
            }

            jobsHandlerThread.Start();
            // Set only after the consumer thread starts. ProcessJobs clears it when it exits.
            isRunning = true;
        }

        public void StopUploader()
        {
            foreach (var watcher in watchers)
            {
                watcher.StopWatcher();
            }

            watchers.Clear();
            // Cancelling makes GetConsumingEnumerable in ProcessJobs throw
            // OperationCanceledException, which ends the loop.
            cancellationToken?.Cancel();
            cancellationToken = null;
            jobs = null;
            isRunning = false;
        }

        private void ProcessJobs()
        {
            try
            {
                // Blocks until a job arrives or the token is cancelled. Jobs are handled one at a
                // time.
                foreach (var job in jobs.GetConsumingEnumerable(cancellationToken.Token))
                {
                    // Checked again so that a job taken just as cancellation arrives is not
                    // uploaded.
                    cancellationToken.Token.ThrowIfCancellationRequested();
                    try
                    {
                        if (AcceptFile(job.filePath))
                        {
                            Serilog.Log.Information("Carico file {filePath} {fileType}",
                                job.filePath, job.type.SippType);

                            // The payload is sent only after Put returns the DAV URL, which the
                            // payload carries.
                            var davUrl = client.GetDavClient().Put(job.filePath);
                            var payload = new UploadFile()
                            {
                                DavUrl = davUrl,
                                Name = Path.GetFileName(job.filePath),
                                SubFolder = job.filePath.GetSubFolder(job.rootPath)?.Replace("\\", "/"),
                                Type = job.type.SippType,
                            };
                            client.SendPayload(payload);

                            // Backup errors are logged but do not stop the delete, so the uploaded
                            // source is removed even without a backup.
                            try
                            {
                                backupper.BackupFile(job.filePath);
                            }
                            catch (Exception e)
                            {
                                Serilog.Log.Error(e, "Errore imprevisto in backup file {toBackup}", job.filePath);
                            }

                            // Reached only after the upload and the payload succeed. Any earlier
                            // exception goes to the per-job catch and leaves the file in place.
                            File.Delete(job.filePath);
                            job.rootPath.DeleteEmptySubfolders();
                        }
                        else
                        {
                            Serilog.Log.Warning("Salto il file {filePath} {fileType}", job.filePath,
                                job.type.SippType);
                        }
                    }
                    catch (Exception e)
                    {
                        // Catching per job keeps one bad file from ending the loop.
                        Serilog.Log.Error(e, "Errore durante l'upload del file {filePath} {fileType}",
                            job.filePath, job.type.SippType);
                    }
                }
            }
            catch (OperationCanceledException e)
            {
                Serilog.Log.Debug(e, "ProcessJobs cancellato");
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e, "Errore imprevisto in ProcessJobs");
            }
            finally
            {
                // Runs on every exit, so IsRunning turns false even after an unexpected error.
                isRunning = false;
            }
        }
        /// <summary>
        /// Rejects files that are gone by now, empty files, thumbs.db, and names starting with
        /// ".~lock" or "~$", all compared case-insensitively. For example, "~$atto.docx" is
        /// skipped, while a 10-byte "atto.docx" is accepted.
        /// </summary>
        private static bool AcceptFile(string filePath)
        {
            return File.Exists(filePath)
                   && new FileInfo(filePath).Length > 0
                   && !Path.GetFileName(filePath).Equals("thumbs.db", StringComparison.OrdinalIgnoreCase)
                   && !Path.GetFileName(filePath).StartsWith(".~lock", StringComparison.OrdinalIgnoreCase)
                   && !Path.GetFileName(filePath).StartsWith("~$", StringComparison.OrdinalIgnoreCase);
        }

        public bool IsRunning() => isRunning;

        #region IDisposable Support

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the managed path disposes the queue and token; the finalizer path does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                jobs?.Dispose();
                cancellationToken?.Dispose();
            }
        }

        ~FileUploader()
        {
            Dispose(false);
        }

        #endregion
    }
}
