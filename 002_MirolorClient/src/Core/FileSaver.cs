/*
 * Copies received files to disk, either where the user picks in a save dialog or into a configured
 * destination. SaveFileAskUser moves to the UI thread and shows the dialog through a hidden
 * topmost window. With AutoDezipOnSave, a .zip file is extracted into a folder named after the
 * chosen path instead of being copied. SaveFileWithDestination resolves the destination folder,
 * backs up any file it is about to overwrite, and then copies.
 */
using System;
using System.Windows;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Mirolor.Client.Config;
using Mirolor.Sipp.Core;
using Mirolor.Sipp.Core.Handlers;
using Mirolor.Utils;
using Mirolor.Sipp.Api.Payloads;
using Microsoft.Win32;

namespace Mirolor.Client.Core
{
    class FileSaver : IFileSaver
    {
        private readonly ISaveDestinationResolver resolver;
        private readonly IClientConfiguration configuration;
        private readonly IBackupper backupper;

        public FileSaver(IClientConfiguration configuration, ISaveDestinationResolver resolver,
                         IBackupper backupper)
        {
            this.configuration = configuration;
            this.resolver = resolver;
            this.backupper = backupper;
        }

        public void SaveFileAskUser(string pathToSave, string originalName)
        {
            Application.Current.Dispatcher.BeginInvoke(
                new Action(() => SaveFileAskUserInternal(pathToSave, originalName)));
        }

        private void SaveFileAskUserInternal(string pathToSave, string originalName)
        {
            var nameToSave = originalName.CleanFileName();
            var dialog = new SaveFileDialog
            {
                FileName = nameToSave,
                Filter = "Tutti i file|*.*"
            };

            // With AutoDezipOnSave on, "atto.zip" is offered as "atto", and the chosen path
            // becomes the folder the archive is extracted into.
            bool unzipFile = configuration.AutoDezipOnSave
                                        && nameToSave.ToUpperInvariant().EndsWith(".ZIP",
                                            StringComparison.OrdinalIgnoreCase);
            if (unzipFile)
            {
                dialog.FileName = Path.GetFileNameWithoutExtension(nameToSave);
            }

            if (ShowTopMost(dialog) == true)
            {
                if (unzipFile)
                {
                    // The chosen file path is used as a folder. CreateDirectory makes it along
                    // with any missing parents before extraction.
                    var destFolderPath = dialog.FileName;
                    Directory.CreateDirectory(destFolderPath);
                    new FastZip().ExtractZip(pathToSave, destFolderPath, null);
                }
                else
                {
                    // The source extension is added when the chosen name lacks it: source x.pdf
                    // saved as "lettera" becomes "lettera.pdf". The check is case-sensitive, so
                    // "LETTERA.PDF" becomes "LETTERA.PDF.pdf".
                    var extension = Path.GetExtension(pathToSave);
                    var exportPath = dialog.FileName;
                    if (!exportPath.EndsWith(extension, StringComparison.InvariantCulture))
                        exportPath += extension;
                    File.Copy(pathToSave, exportPath, true);
                }
            }
        }

        public void SaveFileWithDestination(string pathToSave, string originalName, SaveDestination destination)
        {
            var folderDestPath = resolver.ResolvePath(destination.WindowsDestination);
            var filePath = Path.Combine(folderDestPath, originalName);
            // A failed backup is only logged, so the save still goes ahead and replaces the old
            // file.
            if (File.Exists(filePath))
            {
                try
                {
                    backupper.BackupFile(filePath);
                }
                catch (Exception e)
                {
                    Serilog.Log.Error(e, "Errore imprevisto in salvataggio copia di backup di {filePath}", filePath);
                }
            }

            // CreateDirectory does nothing when the folder already exists, so it is safe on every
            // call.
            Directory.CreateDirectory(folderDestPath);
            File.Copy(pathToSave, filePath, true);
        }

        /// <summary>
        /// Shows the file dialog from inside the Loaded handler of a hidden, topmost, modal window.
        /// The result is stored in the captured variable and returned once wnd.ShowDialog returns.
        /// It stays false if Loaded never fires.
        /// </summary>
        private static bool? ShowTopMost(FileDialog fileDialog)
        {
            // Code from http://stackoverflow.com/questions/5248723/openfiledialog-doesnt-appear-in-front-of-my-wpf-window
            var wnd = new Window
            {
                ResizeMode = ResizeMode.NoResize,
                WindowStyle = WindowStyle.None,
                Topmost = true,
                Visibility = Visibility.Hidden,
                Content = fileDialog
            };
            bool? result = false;
            wnd.Loaded += (s, e) =>
            {
                result = fileDialog.ShowDialog();
                wnd.Close();
            };
            wnd.ShowDialog();
            return result;
        }
    }
}
