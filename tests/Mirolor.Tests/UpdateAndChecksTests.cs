/*
 * Runs the client's update path. A vendor answer announces version 9 with a package URL and its
 * SHA-256, and MirolorAutoUpdater confirms the update and puts the package and Mirolor.Updater.exe
 * in a temp folder. The test then runs the updater's own steps: argument parsing, waiting for the
 * program, unzipping over the client folder and relaunching. The client program is a shell script
 * that appends its version to started.log. The hardware and activation code checks are tested for
 * which messages they send and when they repeat them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Mirolor.AutoUpdater;
using Mirolor.Client.AccessLog;
using Mirolor.Client.Config;
using Mirolor.Client.Core;
using Mirolor.Updater;
using Xunit;

namespace Mirolor.Tests
{
    /// <summary>
    /// xUnit never runs tests of the same collection in parallel, so these tests don't overlap with
    /// other tests in the client collection.
    /// </summary>
    [Collection("client")]
    public class UpdateAndChecksTests
    {
        /// <summary>A small program in place of the client: it records each start in started.log beside itself.</summary>
        private class ClientProgram : IProcessInfoRetriever
        {
            /// <summary>
            /// The folder is fixed when the object is built, so the directory and the executable
            /// path always agree.
            /// </summary>
            public readonly string Folder = Wait.NewFolder();
            public string GetProcessDirectory() => Folder;
            public string GetProcessExecutable() => Path.Combine(Folder, "client.sh");
        }

        /// <summary>
        /// Each run appends the version it was written with, so started.log shows which copy of the
        /// script was started.
        /// </summary>
        private static string Script(string version) => $"#!/bin/sh\necho {version} >> \"$(dirname \"$0\")/started.log\"\n";

        [Fact]
        public void UpdateCheckStartsTheUpdaterWhichInstallsThePackageAndStartsTheClientAgain()
        {
            var client = new ClientProgram();
            File.WriteAllText(client.GetProcessExecutable(), Script("v1"));
            var zipFolder = Wait.NewFolder();
            var zip = UpdaterTests.Zip(zipFolder, ("client.sh", Script("v2")), ("lib/nuovo.dll", "nuovo"));
            var bytes = File.ReadAllBytes(zip);
            // Lowercase hex SHA-256 of the exact bytes that are served, sent in the version answer
            // next to the URL.
            var sha = string.Concat(SHA256.Create().ComputeHash(bytes).Select(b => b.ToString("x2")));
            var config = ClientSettings.Current;
            var packageUrl = Vendor.Package("mirolor-9.zip", bytes);
            // The answer is keyed by activation code, and the doubled braces are escapes that
            // produce literal braces in the interpolated JSON.
            Vendor.Answer("versione_mirolor_client", config.ClientActivationCode,
                $"{{ \"version\": \"9.0.0.0\", \"updateUrl\": \"{packageUrl}\", \"sha256\": \"{sha}\" }}");
            var temp = Wait.NewFolder();
            UpdateInfo confirmed = null;
            var exited = false;
            try
            {
                // as App.CheckUpdates calls it
                var updater = new MirolorAutoUpdater { RunUpdateAsAdmin = false, ConfirmDelegate = info => { confirmed = info; return true; }, TempFolder = temp, ProcessInfoRetriever = client };
                updater.Start(config.UpdateServerHelper.UpdateUri, new Version(1, 0, 0, 0), "MIROLOR Client", () => exited = true, config.ClientActivationCode, config.ClientId);
            }
            finally
            {
                // The answer is cleared in finally so that later calls with the same activation
                // code get no update offer, even if Start throws.
                Vendor.Answer("versione_mirolor_client", config.ClientActivationCode, null);
            }
            Assert.True(exited);
            Assert.Equal(new Version(9, 0, 0, 0), confirmed.Version);
            Assert.Equal("Mirolor.Updater", System.Reflection.AssemblyName.GetAssemblyName(Path.Combine(temp, "Mirolor.Updater.exe")).Name);
            // The package name holds the version and then a varying part; Single fails if there
            // are no copies or several.
            var package = Directory.GetFiles(temp, "update-9.0.0.0-*.zip").Single();
            Assert.Equal(bytes, File.ReadAllBytes(package));

            // The updater's steps in the order its window runs them (the window itself is WPF).
            var arguments = new InstallerArgumentParser().ParseArguments(new[]
            {
                "--program-name", "MIROLOR Client", "--output-path", client.Folder,
                "--launch-after", client.GetProcessExecutable(), "--install-package-path", package,
            });
            Assert.Equal("MIROLOR Client", arguments.ProgramName);
            // Same order as the updater: wait for the program, install the package over the output
            // folder, then start it again.
            new ProcessWaiter().WaitForProcess(arguments.LaunchAfter);
            new UpdateInstaller().DoUpdate(arguments.InstallPackagePath, arguments.OutputPath);
            // chmod makes the unpacked script executable before it is started.
            Process.Start(new ProcessStartInfo("chmod", "+x " + arguments.LaunchAfter) { UseShellExecute = false }).WaitForExit();
            Process.Start(arguments.LaunchAfter);

            var started = Path.Combine(client.Folder, "started.log");
            Wait.Until(() => File.Exists(started));
            Assert.Equal("v2", File.ReadAllText(started).Trim());
            Assert.Equal("nuovo", File.ReadAllText(Path.Combine(client.Folder, "lib", "nuovo.dll")));
        }

        [Fact]
        public void HardwareCheckListsTheFailedChecksAndRepeatsOnlyAfterItsDays()
        {
            // The check keeps lastMessage.txt in the working directory, so deleting it makes sure
            // the first call below reports.
            File.Delete("lastMessage.txt");
            var messages = new List<string>();
            var os = AccessLogUtils.GetOsVersion();
            var check = new HardwareCheck
            {
                Header = "Attenzione:", Footer = "Contattare l'assistenza.", Days = 1,
                OsCheck = new OsCheck { Message = "sistema operativo non supportato", Blacklist = { " ", os.Substring(0, 9).ToLowerInvariant() } },
                CpuCheck = new CpuCheck { Enabled = false, Message = "processore" },
            };

            HardwareChecksHelper.DoHardwareChecks(check, messages.Add);
            HardwareChecksHelper.DoHardwareChecks(check, messages.Add);
            // The second call within Days = 1 adds nothing. The single message joins the header,
            // one "- " line per failed check, a blank line and the footer with CRLF, and the
            // disabled CPU check isn't listed.
            Assert.Equal(new[] { "Attenzione:\r\n- sistema operativo non supportato\r\n\r\nContattare l'assistenza." }, messages);

            // With Days set to 0 the same message is sent again at once, which makes two.
            check.Days = 0;
            HardwareChecksHelper.DoHardwareChecks(check, messages.Add);
            Assert.Equal(2, messages.Count);
            check.OsCheck.Blacklist = new List<string> { "Linux" };
            HardwareChecksHelper.DoHardwareChecks(check, messages.Add);
            check.Footer = null;
            HardwareChecksHelper.DoHardwareChecks(check, messages.Add);
            // Neither of the last two calls adds a message: with the "Linux" blacklist the OS
            // check passes here, so the footer change has nothing to show.
            Assert.Equal(2, messages.Count);
        }

        [Fact]
        public void ActivationCodeCheckWarnsOnceWhenTheStationAndTheCodeDisagree()
        {
            var messages = new List<string>();
            var check = new ActivationCodeCheck { Message = "Il codice di attivazione non corrisponde alla postazione" };
            var helper = new ActivationCodeCheckHelper();

            // stud01 against STUD01.ABC passes, so case and the part after the dot don't count.
            helper.DoCheck(check, "stud01", "STUD01.ABC", messages.Add);
            Assert.Empty(messages);
            helper.DoCheck(check, "stud02", "STUD03.ABC", messages.Add);
            helper.DoCheck(check, "stud02", "STUD03.ABC", messages.Add);
            helper.DoCheck(null, "stud04", "STUD05", messages.Add);
            // The repeated mismatch adds no second message, and a null check adds none even though
            // stud04 and STUD05 differ.
            Assert.Equal(new[] { check.Message }, messages);
        }
    }
}
