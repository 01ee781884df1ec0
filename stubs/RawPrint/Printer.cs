// Stand-in for the RawPrint package (not served by any registry here) and for the printer
// spooler, a device that is not rebuilt: each job's raw bytes go to one file in a spool folder,
// <temp>/RawPrint/<printer>/<time>-<document>.
using System;
using System.IO;

namespace RawPrint
{
    public interface IPrinter
    {
        void PrintRawFile(string printer, string path, string documentName, bool paused);
    }

    public class Printer : IPrinter
    {
        public static string SpoolFolder(string printer) =>
            Path.Combine(Path.GetTempPath(), "RawPrint", string.Join("_", printer.Split(Path.GetInvalidFileNameChars())));

        public void PrintRawFile(string printer, string path, string documentName, bool paused)
        {
            var folder = Directory.CreateDirectory(SpoolFolder(printer)).FullName;
            var job = DateTime.Now.ToString("yyyyMMddHHmmssfffffff") + "-" + string.Join("_", documentName.Split(Path.GetInvalidFileNameChars()));
            File.Copy(path, Path.Combine(folder, job));
        }
    }
}
