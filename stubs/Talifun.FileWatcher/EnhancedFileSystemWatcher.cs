// Stand-in for the Talifun.FileWatcher package (not served by any registry here): the factory,
// the watcher and the four events the upload folders use, on FileSystemWatcher. A file has
// "finished changing" when its size and write time stay the same for one poll interval.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

namespace Talifun.FileWatcher
{
    public class FileEventArgs : EventArgs
    {
        public FileEventArgs(string filePath) => FilePath = filePath;
        public string FilePath { get; }
    }

    public class FileRenamedEventArgs : EventArgs
    {
        public FileRenamedEventArgs(string oldFilePath, string newFilePath)
        {
            OldFilePath = oldFilePath;
            NewFilePath = newFilePath;
        }
        public string OldFilePath { get; }
        public string NewFilePath { get; }
    }

    public interface IEnhancedFileSystemWatcher
    {
        event EventHandler<FileEventArgs> FileFinishedChangingEvent;
        event EventHandler<FileRenamedEventArgs> FileRenamedEvent;
        event EventHandler<FileEventArgs> DirectoryCreatedEvent;
        event EventHandler<FileRenamedEventArgs> DirectoryRenamedEvent;
        void Start();
        void Stop();
    }

    public class EnhancedFileSystemWatcherFactory
    {
        public static EnhancedFileSystemWatcherFactory Instance { get; } = new EnhancedFileSystemWatcherFactory();

        public IEnhancedFileSystemWatcher CreateEnhancedFileSystemWatcher(string folder, string filter, int pollTime, bool includeSubdirectories) =>
            new EnhancedFileSystemWatcher(folder, filter, pollTime, includeSubdirectories);
    }

    internal class EnhancedFileSystemWatcher : IEnhancedFileSystemWatcher
    {
        private readonly FileSystemWatcher watcher;
        private readonly int pollTime;
        private readonly ConcurrentDictionary<string, string> changing = new ConcurrentDictionary<string, string>();
        private Timer timer;

        public event EventHandler<FileEventArgs> FileFinishedChangingEvent;
        public event EventHandler<FileRenamedEventArgs> FileRenamedEvent;
        public event EventHandler<FileEventArgs> DirectoryCreatedEvent;
        public event EventHandler<FileRenamedEventArgs> DirectoryRenamedEvent;

        internal EnhancedFileSystemWatcher(string folder, string filter, int pollTime, bool includeSubdirectories)
        {
            this.pollTime = pollTime;
            watcher = new FileSystemWatcher(folder, string.IsNullOrEmpty(filter) ? "*" : filter) { IncludeSubdirectories = includeSubdirectories };
            watcher.Created += (s, e) => Touched(e.FullPath, created: true);
            watcher.Changed += (s, e) => Touched(e.FullPath, created: false);
            watcher.Renamed += (s, e) =>
            {
                if (Directory.Exists(e.FullPath)) DirectoryRenamedEvent?.Invoke(this, new FileRenamedEventArgs(e.OldFullPath, e.FullPath));
                else FileRenamedEvent?.Invoke(this, new FileRenamedEventArgs(e.OldFullPath, e.FullPath));
            };
        }

        private void Touched(string path, bool created)
        {
            if (Directory.Exists(path))
            {
                if (created) DirectoryCreatedEvent?.Invoke(this, new FileEventArgs(path));
            }
            else
            {
                changing[path] = null;
            }
        }

        private void Poll(object state)
        {
            foreach (var entry in changing)
            {
                var file = new FileInfo(entry.Key);
                if (!file.Exists)
                {
                    changing.TryRemove(entry.Key, out _);
                    continue;
                }
                var seen = file.Length + "|" + file.LastWriteTimeUtc.Ticks;
                if (seen == entry.Value)
                {
                    changing.TryRemove(entry.Key, out _);
                    FileFinishedChangingEvent?.Invoke(this, new FileEventArgs(entry.Key));
                }
                else
                {
                    changing[entry.Key] = seen;
                }
            }
        }

        public void Start()
        {
            timer = new Timer(Poll, null, pollTime, pollTime);
            watcher.EnableRaisingEvents = true;
        }

        public void Stop()
        {
            watcher.EnableRaisingEvents = false;
            timer?.Dispose();
        }
    }
}
