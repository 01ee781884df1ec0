/*
 * Holds one history entry as three strings: a log date, a checksum and a backup name.
 */
using System;

namespace Mirolor.Sipp.Core.OSWatcher
{
    public class HistoryItem
    {
        public String LogDate { get; set; }

        public String Checksum { get; set; }

        public String BackupName { get; set; }
    }
}
