/*
 * Runs each SIPP job end to end: the test sends a payload through the broker peer, and the
 * logged-in core downloads from DAV, writes files, runs commands or replies. LoggedInClient is a
 * single class fixture shared by every test of ClientJobsTests: it points the settings at
 * recording command scripts, the signing program, a sister folder and one upload folder, then logs
 * in and completes the handshake. Failures reach the tests through the fixture's error queue,
 * which each test's constructor drains first. Where a job ends by handing a file or address to the
 * shell, that hand-off fails on this platform, so the resulting error is the signal that the job
 * finished. Results are found by unique names under the temporary, backup, DAV and stub folders.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Mirolor.Client.Config;
using Mirolor.Client.Core;
using Mirolor.Common.Core.Client;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;
using Xunit;

namespace Mirolor.Tests
{
    /// <summary>A client logged in and handshaken, as ClientCore runs it, for the SIPP jobs.</summary>
    public sealed class LoggedInClient : IDisposable
    {
        /// <summary>
        /// A different user from ClientCoreTests, so the two classes do not share SGD or broker
        /// state.
        /// </summary>
        public const string User = "lbianchi";
        /// <summary>
        /// The recording scripts append to &lt;name&gt;.log in this folder, which Recorded reads;
        /// the folder reaches them through STUB_RECORD_DIR.
        /// </summary>
        public readonly string Records = Wait.NewFolder();
        public readonly string Upload = Path.Combine(ClientSettings.Root, "upload");
        public readonly string Sister = Path.Combine(ClientSettings.Root, "sister");
        public readonly BlockingCollection<Exception> Errors = new BlockingCollection<Exception>();
        public readonly ClientCore Core;
        public readonly SippPeer Peer = new SippPeer(User);
        /// <summary>
        /// Unique per run; checked-out files land under the user's Mirolor/&lt;VnotName&gt; folder.
        /// </summary>
        public readonly string VnotName = "jobs-" + Guid.NewGuid().ToString("N");

        public LoggedInClient()
        {
            // Set before the core starts anything, so the commands it launches inherit the
            // variable.
            Environment.SetEnvironmentVariable("STUB_RECORD_DIR", Records);
            var recorder = Path.Combine(ClientSettings.StubsBin, "record-command");
            // All three commands run the same recorder, so phone calls and remote support both
            // append to record-command.log, in order.
            ClientSettings.Edit(c =>
            {
                c.PhoneCallCommand = recorder;
                c.TeamviewerCommand = recorder;
                c.TextToSpeechCommand = recorder;
                c.ESignPath = Path.Combine(ClientSettings.StubsBin, "esign");
                c.SisterFolderPath = Sister;
                // A single upload folder of the VisuraGenerica type, reported as "visura_generica"
                // in the upload message.
                c.UploadFolders = new[] { new UploadFolder(Upload, FileType.VisuraGenerica) };
            });
            Core = new ClientCore();
            Core.OnClientException += (s, e) => Errors.Add(e.Exception);
            var handshaken = new System.Threading.ManualResetEventSlim();
            Core.OnClientHandshake += (s, e) => handshaken.Set();
            Core.Login(User, "segreta2");
            // The client's hello is consumed here, so that later Next calls on the peer see only
            // job messages.
            Peer.Next<ClientHandshake>();
            Peer.Send(new MirolorHandshake { MirolorUsername = User, VnotName = VnotName, DavUrl = Services.Dav.ToString(), DavUsername = Services.DavUser, DavPassword = Services.DavPassword });
            Assert.True(handshaken.Wait(TimeSpan.FromSeconds(20)));
        }

        public Exception NextError()
        {
            // Fails after 20 seconds without an error, with the message given.
            Assert.True(Errors.TryTake(out var e, TimeSpan.FromSeconds(20)), "nessun errore dal client");
            return e;
        }

        /// <summary>
        /// Waits until the log has at least atLeast lines and returns them all; callers take the
        /// last line as the newest record.
        /// </summary>
        public string[] Recorded(string name, int atLeast)
        {
            var log = Path.Combine(Records, name + ".log");
            Wait.Until(() => File.Exists(log) && File.ReadAllLines(log).Length >= atLeast);
            return File.ReadAllLines(log);
        }

        public static string TempRoot => ClientSettings.Current.TempRootPath;

        /// <summary>
        /// Searches every subfolder and gives null when nothing has that name, which makes the
        /// following read fail.
        /// </summary>
        public static string FindUnderTemp(string name) =>
            Directory.EnumerateFiles(TempRoot, name, SearchOption.AllDirectories).FirstOrDefault();

        /// <summary>
        /// Runs once, after the last test of the class.
        /// </summary>
        public void Dispose()
        {
            Core.Logout();
            Peer.Dispose();
        }
    }

    /// <summary>Each SIPP job from its message on the broker to where its result lands.</summary>
    [Collection("client")]
    public class ClientJobsTests : IClassFixture<LoggedInClient>
    {
        private readonly LoggedInClient client;

        public ClientJobsTests(LoggedInClient client)
        {
            this.client = client;
            // Errors left over from an earlier test would otherwise be taken by this test's
            // NextError.
            while (client.Errors.TryTake(out _)) { }
        }

        /// <summary>
        /// Stores the text on DAV and returns the address that the payloads carry as DavUrl.
        /// </summary>
        private static string Put(string text) => Services.DavPut(Encoding.UTF8.GetBytes(text));

        /// <summary>
        /// Builds the archive in a fresh folder with UpdaterTests.Zip and returns its bytes, ready
        /// to be put on DAV.
        /// </summary>
        private static byte[] Zip(params (string name, string text)[] entries) =>
            File.ReadAllBytes(UpdaterTests.Zip(Wait.NewFolder(), entries));

        [Fact]
        public void OpenFileAndBrowseToDownloadThenHandTheFileOrAddressToTheShell()
        {
            // A unique name so that FindUnderTemp finds only this test's download.
            var name = "atto-" + Guid.NewGuid().ToString("N") + ".odt";
            var url = Put("contenuto dell'atto");
            client.Peer.Send(new OpenFile { DavUrl = url, Name = name });
            // Mono has no working shell-open on Linux, so the hand-off ends in the client's error event.
            Assert.IsType<Win32Exception>(client.NextError());
            Assert.Equal("contenuto dell'atto", File.ReadAllText(LoggedInClient.FindUnderTemp(name)));
            // DavGet gives null once the client has removed the file from DAV.
            Wait.Until(() => Services.DavGet(url) == null); // the delete is not awaited

            client.Peer.Send(new BrowseTo { Url = "https://www.example.it/pratica?id=7" });
            Assert.IsType<Win32Exception>(client.NextError());
        }
        [Fact]
        public void CheckedOutFileLandsUnderTestiAndItsEditIsCheckedIn()
        {
            var name = "compravendita-" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".odt";
            // The backslash path in Percorso becomes a subfolder P9 under testi, and its metadata
            // goes under testiInfo.
            client.Peer.Send(new CheckoutFile { DavUrl = Put("bozza"), Name = name, Percorso = "P9\\" + name, FileId = 11, CheckoutId = 110, Checksum = "0" });
            client.NextError(); // the document is handed to the shell
            var testi = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Mirolor", client.VnotName);
            var file = Path.Combine(testi, "testi", "P9", name);
            Assert.Equal("bozza", File.ReadAllText(file));
            Assert.True(File.Exists(Path.Combine(testi, "testiInfo", "P9", name + ".info.json")));

            File.WriteAllText(file, "bozza corretta");
            // Saving the edited file triggers a check-in that carries the checkout id and a DAV
            // copy of the new content.
            var checkin = client.Peer.Next<CheckinFile>();
            Assert.Equal(110, checkin.CheckoutId);
            Assert.Equal("bozza corretta", Encoding.UTF8.GetString(Services.DavGet(checkin.DavUrl)));

            // Closed unchanged: one check-in, with no upload, asks for the file's deletion.
            Wait.Until(() => File.Exists(Path.Combine(testi, "testiInfo", "P9", name + ".history.json")));
            // Creating and then deleting this lock file next to the document counts as the
            // document being closed.
            var lockFile = Path.Combine(Path.GetDirectoryName(file), ".~lock." + name + "#");
            File.WriteAllText(lockFile, "");
            System.Threading.Thread.Sleep(2000); // the watcher must see the lock before it goes
            File.Delete(lockFile);
            var closed = client.Peer.Next<CheckinFile>();
            Assert.True(closed.RequestFileDeleteOnSuccess);
            Assert.Null(closed.DavUrl);
            // A three-second wait must time out: closing produces exactly one further check-in.
            Assert.Throws<TimeoutException>(() => client.Peer.Next<CheckinFile>(3));
        }

        [Fact]
        public void SaveFileWithDestinationResolvesItAndBacksUpTheFileItReplaces()
        {
            var name = "visura-" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".pdf";
            // The destination TmpDir + "\salvati" in the payload is expected to resolve to this
            // folder under TempRoot.
            var target = Path.Combine(LoggedInClient.TempRoot, "salvati", name);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.WriteAllText(target, "versione vecchia");

            client.Peer.Send(new SaveFile { DavUrl = Put("versione nuova"), Name = name, Destination = new SaveDestination { WindowsDestination = SaveDestination.TmpDir + "\\salvati" } });
            Wait.Until(() => File.ReadAllText(target) == "versione nuova");
            // Single fails when there is no backup or more than one; the random file name keeps
            // earlier runs out of the count.
            var backup = Directory.EnumerateFiles(ClientSettings.Current.BackupRootPath, name, SearchOption.AllDirectories).Single();
            Assert.Equal("versione vecchia", File.ReadAllText(backup));
        }

        [Fact]
        public void PrintedFileIsGunzippedAndEachCopyReachesThePrinterSpool()
        {
            var source = Path.Combine(Wait.NewFolder(), "stampa.ps.gz");
            // Writes the 11 bytes of "%!PS pagina" gzipped, and the spooled jobs must hold them
            // unzipped.
            using (var gz = new GZipStream(File.Create(source), CompressionMode.Compress)) gz.Write(Encoding.ASCII.GetBytes("%!PS pagina"), 0, 11);
            var printer = "Ufficio " + Guid.NewGuid().ToString("N").Substring(0, 6);

            // Called directly rather than through the broker, asking for 2 copies of a gzipped
            // file.
            FilePrinter.PrintPsFile(printer, source, "stampa.ps.gz", true, 2);

            // The random printer name gives a fresh spool folder, so exactly the 2 copies are
            // counted.
            var jobs = Directory.GetFiles(RawPrint.Printer.SpoolFolder(printer));
            Assert.Equal(2, jobs.Length);
            Assert.All(jobs, job => Assert.Equal("%!PS pagina", File.ReadAllText(job)));
        }

        [Fact]
        public void SendMailDeliversTheMimeFileAndARefusedLoginAnswersWithAnError()
        {
            var subject = "Rogito " + Guid.NewGuid().ToString("N");
            var mime = $"From: studio@example.it\r\nTo: cliente@example.it\r\nSubject: {subject}\r\n\r\nIn allegato la bozza.\r\n";
            // Local SMTP service on port 2525, without encryption.
            var server = new MailServerConfig { Host = "127.0.0.1", Port = 2525, Security = MailServerConfig.SecurityNone };

            var request = client.Peer.Send(new SendMail { MimeFileUrl = Put(mime), ServerConfig = server, Credentials = new MailCredentials { Username = "mail", Password = "mailpass" } });
            var reply = client.Peer.Next<GenericResponse>();
            Assert.Equal("success", reply.Type);
            // The delivered mail is found in the mail service's folder by its unique subject.
            Wait.Until(() => Directory.EnumerateFiles("/var/lib/mirolor-stubs/mail", "*", SearchOption.AllDirectories).Any(f => File.ReadAllText(f).Contains(subject)));

            client.Peer.Send(new SendMail { MimeFileUrl = Put(mime), ServerConfig = server, Credentials = new MailCredentials { Username = "mail", Password = "sbagliata" } });
            // The same mail with a refused login gets an "error" reply instead.
            Assert.Equal("error", client.Peer.Next<GenericResponse>().Type);
        }

        [Fact]
        public void PhoneCallAndTeamviewerRunTheirConfiguredCommands()
        {
            client.Peer.Send(new PhoneCall { PhoneNumber = "0612345678" });
            // The recorder logs its argument, the number, as a line.
            Assert.Equal("0612345678", client.Recorded("record-command", 1).Last());
            client.Peer.Send(new OpenTeamviewer());
            // Remote support runs the recorder without an argument, which is expected to add an
            // empty second line.
            Assert.Equal("", client.Recorded("record-command", 2).Last());
        }

        [Fact]
        public void VerifySignAndSignFilesGoThroughTheSigningProgram()
        {
            client.Peer.Send(new VerifySign { DavUrl = Put("firmato"), Name = "atto.pdf.p7m" });
            // Verification runs the signing program with a line beginning "verify ".
            Assert.StartsWith("verify ", client.Recorded("esign", 1).Last());

            var toSign = Services.DavPut(Zip(("atto.pdf", "atto"), ("allegato.pdf", "allegato")));
            var signedBefore = Path.Combine(LoggedInClient.TempRoot, "firmati", "atto.pdf.p7m");
            Directory.CreateDirectory(Path.GetDirectoryName(signedBefore));
            // An existing signed file at the destination must be replaced by the new signature.
            File.WriteAllText(signedBefore, "firmato ieri");
            client.Peer.Send(new SignFiles { SignType = "cades", ToSignFilesArchiveUrl = toSign, WindowsDestinationPostSign = SaveDestination.TmpDir + "\\firmati" });
            // Waits up to 60 seconds, since both files are signed first.
            var reply = client.Peer.Next<SignFilesResponse>(60);
            Assert.StartsWith("atto\n-----FIRMA-----", File.ReadAllText(signedBefore));
            using (var signed = new ZipArchive(new MemoryStream(Services.DavGet(reply.SignedFilesArchiveUrl))))
            {
                // The returned archive holds one .p7m per signed file, sorted here so that the
                // order does not matter.
                Assert.Equal(new[] { "allegato.pdf.p7m", "atto.pdf.p7m" }, signed.Entries.Select(e => e.Name).OrderBy(n => n));
            }
            // The "cades" sign type is passed to the program as "--sign-type 0".
            Assert.Contains("--sign-type 0", client.Recorded("esign", 2).Last());
        }

        [Fact]
        public void UnicoSisterXmlReplacesTheSisterFolderContent()
        {
            Directory.CreateDirectory(client.Sister);
            // An old file in the sister folder must be gone once the new XML arrives.
            File.WriteAllText(Path.Combine(client.Sister, "vecchio.xml"), "x");
            client.Peer.Send(new InviaUnicoSister { DavUrl = Put("<unico/>"), Name = "unico.xml" });
            Wait.Until(() => File.Exists(Path.Combine(client.Sister, "unico.xml")));
            Assert.Equal(new[] { "unico.xml" }, Directory.GetFiles(client.Sister).Select(Path.GetFileName));
        }

        [Fact]
        public void ProspettoScadenzeAndPresentazioneAttoExtractTheirArchivesBeforeOpeningTheIndex()
        {
            var index = "scadenze-" + Guid.NewGuid().ToString("N") + ".html";
            client.Peer.Send(new ProspettoScadenze { DavUrl = Services.DavPut(Zip((index, "<h1>Scadenze</h1>"))), IndexName = index });
            // The index is extracted before it is handed to the shell, so its content can be read
            // after the error.
            client.NextError(); // the index is handed to the shell
            Assert.Equal("<h1>Scadenze</h1>", File.ReadAllText(LoggedInClient.FindUnderTemp(index)));

            var marker = "dati-" + Guid.NewGuid().ToString("N") + ".json";
            client.Peer.Send(new PresentazioneAtto { AppUrl = Services.DavPut(Zip(("index.html", "app"))), DataUrl = Services.DavPut(Zip((marker, "{}"))) });
            client.NextError();
            var data = LoggedInClient.FindUnderTemp(marker);
            // The data archive is extracted into a folder named "data" beside the app's
            // index.html.
            Assert.Equal("data", Path.GetFileName(Path.GetDirectoryName(data)));
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(data)), "index.html")));
        }

        [Fact]
        public void ExportFedraPreparesTheExportFilesAndEndsWithoutFedraInstalled()
        {
            // A unique code, so that Single below finds only this run's export folder.
            var code = "F" + Guid.NewGuid().ToString("N").Substring(0, 8);
            client.Peer.Send(new ExportFedra
            {
                Notaio = "Mario Rossi", CodiceFedra = code, ScriptFileUrl = Put("script"), PraticaFileUrl = Put("pratica"),
                ExportFileUrl = Put("<export dir=\"%tmp%\"/>"), BeforeFileUrl = Put("<before/>"),
            });
            // Without the program installed, the job ends with this resource message, after the
            // export files are written.
            Assert.Equal(Mirolor.Client.Properties.Resources.ErrFedraNotFound, client.NextError().Message);
            var export = Directory.EnumerateFiles(LoggedInClient.TempRoot, "fedraExport.xml", SearchOption.AllDirectories)
                .Single(f => File.Exists(Path.Combine(Path.GetDirectoryName(f), "fedraBefore.xml")));
            Assert.Equal("fedra", Path.GetFileName(Path.GetDirectoryName(export)));
            Assert.Equal("script", File.ReadAllText(Path.Combine(Path.GetDirectoryName(export), "fedraScript.vbs")));
        }

        [Fact]
        public void GetDatiCnsWithoutAReaderReportsTheNoReaderError()
        {
            client.Peer.Send(new GetDatiCNS());
            // With no card reader, the job reports this resource message.
            Assert.Equal(Mirolor.Client.Properties.Resources.ErrCnsNoReaders, client.NextError().Message);
        }

        [Fact]
        public void GoogleAuthorizationAnswersWithAnErrorWhenNoBrowserCanOpen()
        {
            var request = client.Peer.Send(new GoogleAuthCodeRequest { Url = "https://accounts.example.com/auth?client_id=1&redirect_uri=x" });
            var reply = client.Peer.Next<GenericResponse>();
            // No browser can open the address here, so the reply is an error.
            Assert.Equal("error", reply.Type);
        }

        [Fact]
        public void PctLoginWithoutAUsableCertificateAnswersWithAnError()
        {
            // This address gives no OTP for the request, so the reply carries the fixed error
            // message.
            ClientSettings.Edit(c => c.PctOtpUrl = new Uri("https://localhost:8443/otp"));
            client.Peer.Send(new PctLogin { CodiceFiscale = "RSSMRA80A01H501U" });
            var reply = client.Peer.Next<GenericResponse>();
            Assert.Equal(new[] { "error", "Errore durante il recupero dell'OTP Notartel" }, new[] { reply.Type, reply.Message });
        }

        [Fact]
        public void PctLoginAnswersWithAOneTimePasswordForTheCertificateInTheUserStore()
        {
            const string pct = "/var/lib/mirolor-stubs/pct-client";
            var keypairs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "keypairs");
            // Lists the key files present beforehand, so that finally deletes only those added by
            // the import.
            var keysBefore = Directory.Exists(keypairs) ? Directory.GetFiles(keypairs) : new string[0];
            // Imports the private key and then the certificate into the current user's My store,
            // which the client uses to obtain the OTP.
            Certmgr("-importKey -c -p pct My " + pct + ".pfx");
            Certmgr("-add -c My " + pct + ".cer");
            try
            {
                ClientSettings.Edit(c => c.PctOtpUrl = new Uri("https://localhost:8444/otp"));
                var request = client.Peer.Send(new PctLogin { CodiceFiscale = "RSSMRA80A01H501U" });
                // The whole message is read so that ReplyOfId can be matched against the request's
                // MessageId.
                var reply = client.Peer.NextMessage<PctLoginResponse>();
                var first = (PctLoginResponse)reply.Payload;
                Assert.Equal(request.MessageId, reply.ReplyOfId);
                Assert.Equal("RSSMRA80A01H501U", first.User);
                Assert.NotEmpty(first.Passwd);

                client.Peer.Send(new PctLogin { CodiceFiscale = "RSSMRA80A01H501U" });
                // A second request must yield a different password.
                Assert.NotEqual(first.Passwd, client.Peer.Next<PctLoginResponse>().Passwd);
            }
            finally
            {
                // Takes the certificate out of the user store again, so that later runs start
                // without it.
                var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadWrite);
                store.Remove(new X509Certificate2(pct + ".cer"));
                store.Close();
                foreach (var key in Directory.GetFiles(keypairs).Except(keysBefore)) File.Delete(key);
            }
        }

        private static void Certmgr(string arguments)
        {
            var certmgr = Process.Start(new ProcessStartInfo("certmgr", arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            // Reading the redirected output before WaitForExit stops a full pipe from blocking
            // certmgr, and the exit code must be 0.
            certmgr.StandardOutput.ReadToEnd();
            certmgr.WaitForExit();
            Assert.Equal(0, certmgr.ExitCode);
        }

        [Fact]
        public void FileDroppedInAnUploadFolderIsUploadedAnnouncedBackedUpAndRemoved()
        {
            // A file in a subfolder is reported with that subfolder's name as SubFolder.
            var sub = Path.Combine(client.Upload, "2024");
            Directory.CreateDirectory(sub);
            // The lock file in the upload root must be neither uploaded nor removed, as the last
            // assertion checks.
            File.WriteAllText(Path.Combine(client.Upload, ".~lock.visura.pdf#"), "lock");
            var name = "visura-" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".pdf";
            var file = Path.Combine(sub, name);
            File.WriteAllText(file, "visura catastale");

            // Waits up to 30 seconds, since the upload starts only once the file has stopped
            // changing.
            var upload = client.Peer.Next<UploadFile>(30);
            Assert.Equal(name, upload.Name);
            Assert.Equal("visura_generica", upload.Type);
            Assert.Equal("2024", upload.SubFolder);
            Assert.Equal("visura catastale", Encoding.UTF8.GetString(Services.DavGet(upload.DavUrl)));
            // After the upload, the file is removed from the upload folder and exactly one backup
            // of it is kept.
            Wait.Until(() => !File.Exists(file));
            Assert.Single(Directory.EnumerateFiles(ClientSettings.Current.BackupRootPath, name, SearchOption.AllDirectories));
            Assert.True(File.Exists(Path.Combine(client.Upload, ".~lock.visura.pdf#")));
        }
    }
}
