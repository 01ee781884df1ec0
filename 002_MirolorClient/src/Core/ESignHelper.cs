/*
 * Signs the files in a zip archive with an external signing tool, then repackages the signed
 * results. SignFiles extracts the archive into a temp folder, maps each file to the name the tool
 * is expected to produce, and starts the tool without waiting on the process. It then polls the
 * expected outputs until each looks finished or a shared time limit expires. Finally it zips the
 * outputs into a temp file and may copy each one to a resolved destination folder. GetOrFindEsign
 * supplies the executable path for both signing and verification.
 */
using ICSharpCode.SharpZipLib.Zip;
using Mirolor.Client.Config;
using Mirolor.Sipp.Core;
using Mirolor.Sipp.Core.Handlers;
using Mirolor.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Serilog;
using Mirolor.Client.Properties;

namespace Mirolor.Client.Core
{
    internal class ESignHelper
    {
        private readonly ITempHelper tempHelper;
        private readonly ISaveDestinationResolver destinationResolver;
        private readonly IClientConfiguration configuration;

        public ESignHelper(ITempHelper tempHelper, ISaveDestinationResolver destinationResolver, IClientConfiguration configuration)
        {
            this.tempHelper = tempHelper;
            this.destinationResolver = destinationResolver;
            this.configuration = configuration;
        }


        /// <summary>
        /// Tries the configured path, then the 64-bit and 32-bit Program Files locations, and
        /// returns the first that exists; a null configured path just fails File.Exists. Throws
        /// when none is found.
        /// </summary>
        private string GetOrFindEsign()
        {
            const string defaultFolder = @"Notartel S.p.a\e-Sign\Launcher\esign.exe";

            var candidates = new List<string?> 
            {
                configuration.ESignPath,
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), defaultFolder),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), defaultFolder),
            };

            foreach (var candidate in candidates)
            {
                if (File.Exists(candidate))
                {
                    Log.Debug("eSign trovato in: {command}", candidate);
                    return candidate;
                }
            }

            throw new InvalidOperationException(Resources.ErrEsignNotFound);
        }

        /// <summary>
        /// Starts the tool's verify command on the given file and returns at once; disposing the
        /// Process object does not end the launched tool.
        /// </summary>
        public void LaunchVerifier(string pathToVerify, string originalName)
        {
            var startInfo = new ProcessStartInfo
            {
                FileName = GetOrFindEsign(),
                Arguments = $"verify \"{pathToVerify}\"",
            };

            using var verifyProcess = new Process { StartInfo = startInfo };
            verifyProcess.Start();
        }

        public string SignFiles(SignFilesInfo info)
        {
            string rootPath = tempHelper.GetTempFolder();
            Directory.CreateDirectory(rootPath);
            var zipHelper = new FastZip();
            // The archive's files land directly in rootPath, which later serves as both the tool's
            // input and output folder.
            zipHelper.ExtractZip(info.ToSignFileArchivePath, rootPath, null);

            IDictionary<string, string> ToSignFiles = new Dictionary<string, string>();
            string command = "";

            // A unico request signs with sign type 0 and gets the same output names as CAdES.
            if (info.IsCades() || info.IsUnico())
            {
                command = " --sign-type 0";
                ToSignFiles = GetFilesToSignCades(rootPath);
            }
            else if (info.IsPades())
            {
                command = " --sign-type 1";
                ToSignFiles = GetFilesToSignPades(rootPath);
            }

            var outDir = "";
            // An output folder is passed only when several files are signed.
            if (ToSignFiles.Count > 1)
            {
                outDir = $" --outdir \"{rootPath}\"";
            }

            var signInfo = new ProcessStartInfo
            {
                FileName = GetOrFindEsign(),
                Arguments = $"sign --rootdir \"{rootPath}\" {outDir}{command}",
            };

            // The tool is not awaited, so completion is detected by polling the expected output
            // files.
            using (var startedProcess = new Process { StartInfo = signInfo })
            {
                startedProcess.Start();
            }

            // One stopwatch covers every file, so the 200-second limit applies to the whole batch,
            // not to each file.
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            foreach (var file in ToSignFiles)
            {
                var retry = true;
                // DateTime's default is its minimum value, so the age test in VerifyGeneric is met
                // by any real write time.
                DateTime checkDate = default;
                do
                {
                    if (stopWatch.Elapsed.TotalSeconds >= 200)
                    {
                        throw new OperationCanceledException(Resources.ErrSignTimeout);
                    }

                    if (info.IsCades())
                    {
                        retry = !VerifyCades(file.Key, file.Value, checkDate);
                    }
                    else if (info.IsPades())
                    {
                        retry = !VerifyPades(file.Key, file.Value, checkDate);
                    }

                    // The one-second pause also follows a successful check, so each file adds at
                    // least a second.
                    Thread.Sleep(TimeSpan.FromSeconds(1));
                } while (retry);
            }

            stopWatch.Stop();

            var savePath = tempHelper.GetTempFilePath("signed.zip");
            var destinationPath = destinationResolver.ResolvePath(info.WindowsDestinationPostSave);
            using (var output = File.OpenWrite(savePath))
            using (var zipStream = new ZipOutputStream(output))
            {
                // Entries use only the file name, which stays unique because every output sits in
                // the same folder.
                zipStream.SetLevel(3);
                foreach (var file in ToSignFiles.Values)
                {
                    var fileEntry = new ZipEntry(Path.GetFileName(file));
                    zipStream.PutNextEntry(fileEntry);
                    using (FileStream fs = new(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        fs.CopyTo(zipStream);
                    }

                    // With no resolved destination, the signed files exist only in the returned
                    // zip and the temp folder.
                    if (destinationPath is not null)
                    {
                        var destination = Path.Combine(destinationPath, Path.GetFileName(file));
                        // A signed file of the same name already in the destination is replaced.
                        File.Copy(file, destination, true);
                    }
                }
            }

            return savePath;
        }

        private static bool VerifyPades(string original, string signed, DateTime startTime)
        {
            return VerifyGeneric(original, signed, startTime);
        }

        private static bool VerifyCades(string original, string signed, DateTime startTime)
        {
            return VerifyGeneric(original, signed, startTime);
        }

        /// <summary>
        /// Counts a signed file as finished when both files exist, it is no longer locked, it is
        /// larger than the original, and its last write is at least 15 seconds after startTime.
        /// </summary>
        private static bool VerifyGeneric(string original, string signed, DateTime startTime)
        {
            if (File.Exists(original) && File.Exists(signed))
            {
                var originalLength = new FileInfo(original).Length;
                var signedFile = new FileInfo(signed);
                if (!signedFile.IsFileLocked() && signedFile.Length > originalLength && signedFile.LastWriteTime.Subtract(startTime).TotalSeconds >= 15)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only the top level of rootPath is listed; each output keeps the full name plus ".p7m",
        /// so "a.pdf" maps to "a.pdf.p7m".
        /// </summary>
        private static IDictionary<string, string> GetFilesToSignCades(string rootPath)
        {
            var files = new Dictionary<string, string>();
            foreach (var file in Directory.EnumerateFiles(rootPath))
            {
                files.Add(file, file + ".p7m");
            }

            return files;
        }

        /// <summary>
        /// The extension is dropped and "-signed.pdf" is appended whatever the input type, so
        /// "a.pdf" maps to "a-signed.pdf" and "b.docx" to "b-signed.pdf".
        /// </summary>
        private static IDictionary<string, string> GetFilesToSignPades(string rootPath)
        {
            var files = new Dictionary<string, string>();
            foreach (var file in Directory.EnumerateFiles(rootPath))
            {
                var fileInfo = new FileInfo(file);
                var newName = Path.Combine(fileInfo.Directory.FullName, Path.GetFileNameWithoutExtension(file) + "-signed.pdf");
                files.Add(file, newName);
            }

            return files;
        }
    }
}
