/*
 * Thin wrappers that pass a file path or an address to Process.Start, which opens it with its
 * associated handler.
 */
using System.Diagnostics;
using System.IO.Compression;

namespace Mirolor.Client.Core
{
    static class OpenHelper
    {
        public static void OpenFile(string toOpen, string name)
        {
            Process.Start(toOpen);
        }

        public static void BrowseTo(string toBrowse)
        {
            Process.Start(toBrowse);
        }
    }
}
