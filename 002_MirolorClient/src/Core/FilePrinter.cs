/*
 * Prints PostScript files as raw printer jobs, either directly or after asking the user for a
 * printer and a copy count. PrintPsFileAskUser queues a dialog on the WPF dispatcher. The dialog's
 * UIPrinter callback then calls PrintPsFile with the printer and copies the user chose. Gzipped
 * input is first decompressed to a temporary .ps file, and that file is what gets sent.
 */
using System;
using System.Windows;
using System.IO;
using System.IO.Compression;
using Mirolor.Client.Ui;
using Mirolor.Client.Config;
using RawPrint;

namespace Mirolor.Client.Core
{
    sealed class FilePrinter
    {
        private readonly IClientConfiguration configuration;

        public FilePrinter(IClientConfiguration config) { 
            configuration = config; 
        }

        public void PrintPsFileAskUser(string pathToPrint, string name, bool isGzipped)
        {
            // BeginInvoke lets a caller on any thread return at once, while the dialog is built on
            // the UI thread that owns WPF windows.
            Application.Current.Dispatcher.BeginInvoke(
                new Action(() => PrintPsFileAskUserInternal(pathToPrint, name, isGzipped)));
        }

        private void PrintPsFileAskUserInternal(string pathToPrint, string name, bool isGzipped)
        {
            PrintDialog dialog = new PrintDialog(configuration, new UIPrinter(
                (string printerName, int copies)
                    => PrintPsFile(printerName, pathToPrint, name, isGzipped, copies))
                );
            dialog.Show();
            dialog.Activate();
        }

        public static void PrintPsFile(string printerName, string pathToPrint, string name,
                                       bool isGzipped, int copies)
        {
            IPrinter printer = new RawPrint.Printer();
            string toPrint = pathToPrint;
            if (isGzipped)
            {
                // The temp name keeps the original base name, so "report.gz" is printed from a
                // temp file "report.ps".
                toPrint = DependencyFactory.CreateTempHelper().GetTempFilePath(
                    Path.GetFileNameWithoutExtension(name) + ".ps");
                using (FileStream fileToDecompressAsStream = File.OpenRead(pathToPrint))
                using (GZipStream decompressionStream = new GZipStream(fileToDecompressAsStream,
                    CompressionMode.Decompress)) 
                using (FileStream decompressedFileStream = File.OpenWrite(toPrint)) 
                    decompressionStream.CopyTo(decompressedFileStream);
            }

            Serilog.Log.Information("Stampo {copies} copie di {path} su {printerName}", copies, toPrint, printerName);
            // Each copy is a separate raw job. A copy count of zero or less prints nothing.
            for (int i = 0; i < copies; ++i)
            {
                printer.PrintRawFile(printerName, toPrint, name, false);
            }
            
        }

    }
}
