/*
 * Turns file system activity under one folder into FileUploadJob values passed to a processor
 * delegate. StartWatcher hooks the events for a file finishing changing, a file rename, a
 * directory creation and a directory rename. A new or renamed directory is walked recursively so
 * that the files it brought are queued one by one. Each job carries the file path, the folder's
 * FileType and the watched root.
 */
using Mirolor.Client.Config;
using System;
using System.IO;
using Talifun.FileWatcher;

namespace Mirolor.Client.Core
{
    class FolderWatcher
    {
        private readonly string folder;

        private readonly FileType folderType;
        private readonly FileProcessor processor;
        private readonly IEnhancedFileSystemWatcher watcher;

        public FolderWatcher(string folderPath, FileType type, FileProcessor processor)
        {
            folder = folderPath;
            folderType = type;
            this.processor = processor;
            watcher = EnhancedFileSystemWatcherFactory.Instance
                .CreateEnhancedFileSystemWatcher(folder, "", 1000, true);
        }

        public void StartWatcher()
        {
            // Each call adds another set of handlers, so StartWatcher is meant to be called once
            // per instance.
            watcher.FileFinishedChangingEvent += (sender, e) => ProcessFile(e.FilePath);
            watcher.FileRenamedEvent += (sender, e) => ProcessFile(e.NewFilePath);
            watcher.DirectoryCreatedEvent += (sender, e) => ProcessSubdir(e.FilePath);
            watcher.DirectoryRenamedEvent += (sender, e) => ProcessSubdir(e.NewFilePath);
            watcher.Start();
        }

        private void ProcessFile(String filePath)
        {
            Serilog.Log.Debug("Processo file " + filePath);
            processor(new FileUploadJob(filePath, folderType, folder));
        }

        private void ProcessSubdir(String subdirPath)
        {
            Serilog.Log.Debug("Processo subdir " + subdirPath);
            // A folder dropped in with 3 nested files yields 3 jobs here, one per file at any
            // depth.
            foreach (var file in Directory.GetFiles(subdirPath, "*", SearchOption.AllDirectories))
            {
                ProcessFile(file);
            }
        }

        public void StopWatcher()
        {
            watcher.Stop();
        }
    }

    /// <summary>
    /// Readonly fields keep a job unchanged once queued. rootPath lets the uploader compute the
    /// subfolder and prune empty directories.
    /// </summary>
    struct FileUploadJob
    {
        public readonly string filePath;
        public readonly FileType type;
        public readonly string rootPath;

        public FileUploadJob(string filePath, FileType type, string rootPath)
        {
            this.filePath = filePath;
            this.type = type;
            this.rootPath = rootPath;
        }
    }
}
