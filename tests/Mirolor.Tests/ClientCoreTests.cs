/*
 * Drives a ClientCore end to end against the SGD service, the SIPP broker peer and the TCC client
 * process, and checks what the core reports through its events. Every handler appends a "kind
 * details" string to one blocking queue, and NextEvent reads from it, skipping entries of other
 * kinds. The launched TCC client leaves tcc.args and tcc.pid in TccFolder, which the tests read to
 * find its arguments and process id; /proc tells whether that process still runs. The "client"
 * collection keeps these tests from running in parallel with the jobs tests, since both edit the
 * shared ClientSettings.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Mirolor.Client.Core;
using Mirolor.Common.Core.Client;
using Mirolor.Common.Core.Sipp;
using Mirolor.Sgd;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;
using Xunit;

namespace Mirolor.Tests
{
    /// <summary>The client's core as App creates it, against the SGD stand-in and the broker.</summary>
    [Collection("client")]
    public class ClientCoreTests : IDisposable
    {
        /// <summary>
        /// Accepted by the SGD service; a different password is refused in
        /// WrongPasswordIsRefusedAndStartsNothing.
        /// </summary>
        private const string User = "mrossi", Password = "segreta";
        private readonly ClientCore core;
        /// <summary>
        /// Filled from the core's event threads and drained in order by NextEvent.
        /// </summary>
        private readonly BlockingCollection<string> events = new BlockingCollection<string>();

        /// <summary>
        /// xUnit builds a new instance for each test, so the leftover TCC files are deleted first;
        /// otherwise TccPid could return the previous test's process, and the wrong-password test
        /// could find an old tcc.args. File.Delete does nothing when the file is absent.
        /// </summary>
        public ClientCoreTests()
        {
            File.Delete(Path.Combine(ClientSettings.TccFolder, "tcc.args"));
            File.Delete(Path.Combine(ClientSettings.TccFolder, "tcc.pid"));
            core = new ClientCore();
            core.OnClientLogin += (s, e) => events.Add("login " + e.ServiceName + " " + e.ServiceUri);
            core.OnClientLogout += (s, e) => events.Add("logout");
            core.OnClientHandshake += (s, e) => events.Add("handshake " + e.Username + " " + e.VnotName);
            core.OnMirolorShutdown += (s, e) => events.Add("shutdown");
            core.OnWrongClientTime += (s, e) => events.Add("wrong time");
            core.OnClientSessionTransferred += (s, e) => events.Add("transferred");
        }

        /// <summary>
        /// Logging out after each test leaves the SGD session and the TCC process ended before the
        /// next test.
        /// </summary>
        public void Dispose() => core.Logout();

        /// <summary>
        /// Each take waits up to 20 seconds, and events of another kind are discarded along the
        /// way, so a late "login" cannot be mistaken for the awaited "logout"; if the queue stays
        /// empty for 20 seconds the test fails with a TimeoutException.
        /// </summary>
        private string NextEvent(string prefix)
        {
            while (events.TryTake(out var e, TimeSpan.FromSeconds(20)))
            {
                if (e.StartsWith(prefix)) return e;
            }
            throw new TimeoutException("Nessun evento " + prefix);
        }

        /// <summary>
        /// Waits for both files and a non-empty pid file, because the pid may be written after the
        /// file appears; parsing an empty file would throw.
        /// </summary>
        private static int TccPid()
        {
            var pidFile = Path.Combine(ClientSettings.TccFolder, "tcc.pid");
            Wait.Until(() => File.Exists(Path.Combine(ClientSettings.TccFolder, "tcc.args")) && File.Exists(pidFile) && File.ReadAllText(pidFile).Trim().Length > 0);
            return int.Parse(File.ReadAllText(pidFile).Trim());
        }

        /// <summary>
        /// The third field of /proc/&lt;pid&gt;/stat is the process state; a zombie ("Z") has
        /// exited but still has its /proc entry until it is reaped, so it counts as not running.
        /// </summary>
        private static bool IsRunning(int pid) =>
            File.Exists($"/proc/{pid}/stat") && File.ReadAllText($"/proc/{pid}/stat").Split(' ')[2] != "Z";

        [Fact]
        public void LoginStartsTheSgdClientWithTheStartInfoAndLogoutStopsItAndEndsTheSession()
        {
            core.Login(User, Password);
            Assert.Equal("login SGD " + Services.Sgd, NextEvent("login"));
            var pid = TccPid();
            var args = File.ReadAllLines(Path.Combine(ClientSettings.TccFolder, "tcc.args"));
            var state = Services.SgdState(User);
            Assert.True((bool)state["loggedIn"]);
            // The first six arguments carry the connection cookie issued by the SGD login, then
            // the server address and port.
            Assert.Equal(new[] { "-connectioncookie", (string)state["tccCookie"], "-server", "127.0.0.1", "-port", "5307" }, args.Take(6));

            core.Logout();
            NextEvent("logout");
            // Logout must end the TCC process as well as the SGD session checked next.
            Wait.Until(() => !IsRunning(pid));
            Assert.False((bool)Services.SgdState(User)["loggedIn"]);
        }

        [Fact]
        public void ReconnectStartsTheSgdClientAgain()
        {
            core.Login(User, Password);
            var first = TccPid();
            // Without deleting the pid file, TccPid would return the first process id at once,
            // instead of waiting for the restarted one.
            File.Delete(Path.Combine(ClientSettings.TccFolder, "tcc.pid"));
            Assert.True(core.RestartClient());
            var second = TccPid();
            Assert.NotEqual(first, second);
            // The old process must exit while the new one keeps running.
            Wait.Until(() => !IsRunning(first));
            Assert.True(IsRunning(second));
        }

        [Fact]
        public void NoMachineModeLogsInWithoutSgdAndOffersTheDesktop()
        {
            var errors = new BlockingCollection<Exception>();
            // Edits the shared settings; the finally block sets the server type back to "sgd" so
            // later tests of the collection start in SGD mode.
            ClientSettings.Edit(c => c.CloudServerType = "nx");
            try
            {
                // A second core is built after the edit, since the one from the constructor was
                // created under the SGD setting; its login events go into the same queue.
                var nx = new ClientCore();
                nx.OnClientLogin += (s, e) => events.Add("login " + e.ServiceName);
                nx.OnClientException += (s, e) => errors.Add(e.Exception);
                nx.Login(User, "non-usata");
                Assert.Equal("login NoMachine", NextEvent("login"));
                // The nullable cast lets the check pass when the SGD service holds no state for
                // the user at all: null is not equal to true.
                Assert.NotEqual(true, (bool?)Services.SgdState(User)?["loggedIn"]);
                var desktop = nx.GetWebtops().Single();
                Assert.Equal("Mirolor", desktop.Application.ApplicationName);
                Assert.Empty(desktop.Sessions);
                // the NoMachine player runs on Windows only
                Assert.False(nx.StartApplication(desktop.Application));
                // The failed start is also reported through OnClientException, within 5 seconds.
                Assert.True(errors.TryTake(out _, 5000));
                nx.Logout();
            }
            finally
            {
                ClientSettings.Edit(c => c.CloudServerType = "sgd");
            }
        }

        [Fact]
        public void WrongPasswordIsRefusedAndStartsNothing()
        {
            // A refused login must raise no event within 500 ms and launch no TCC client; the
            // constructor removed tcc.args, so its absence shows that nothing was started.
            Assert.ThrowsAny<FaultException>(() => core.Login(User, "sbagliata"));
            Assert.False(events.TryTake(out _, 500));
            Assert.False(File.Exists(Path.Combine(ClientSettings.TccFolder, "tcc.args")));
        }

        [Fact]
        public void WebtopListsTheApplicationsAndStartResumeStopChangeTheirSessions()
        {
            core.Login(User, Password);
            var webtop = core.GetWebtops();
            // The webtop lists the applications in this order, with no sessions yet.
            Assert.Equal(new[] { "sia341", "manuale" }, webtop.Select(w => w.Application.ApplicationName));
            Assert.All(webtop, w => Assert.Empty(w.Sessions));

            Assert.True(core.StartMainApplication());
            // Starting the main application again must not add a session: the Single below fails
            // if there are two.
            Assert.True(core.StartMainApplication());
            var session = core.GetWebtops().Single(w => w.Application.ApplicationName == "sia341").Sessions.Single();
            Assert.True(session.LaunchTime > 0);

            Assert.True(core.StartApplication(webtop.Single(w => w.Application.ApplicationName == "manuale").Application));
            // One session each for the main application and the manual.
            Assert.Equal(2, Services.SgdState(User)["sessions"].Count());
            Assert.True(core.ResumeApplication(session));
            Assert.True(core.StopApplication(session));
            Assert.Equal(new[] { "manuale" }, Services.SgdState(User)["sessions"].Select(s => (string)s["application"]));
            // Resuming a session that was stopped returns false instead of throwing.
            Assert.False(core.ResumeApplication(session));
            // Stops the manual's session so that no session is left on the server for later tests.
            core.StopApplication(core.GetWebtops().SelectMany(w => w.Sessions).Single());
        }

        [Fact]
        public void SecondLoginOfTheSameUserElsewhereTransfersTheSession()
        {
            // The probe period is static, so it is shortened to one second to detect the transfer
            // quickly and set back to 30 seconds in finally for every other core.
            ClientCore.SessionProbePeriod = TimeSpan.FromSeconds(1);
            var elsewhere = new ClientCore();
            try
            {
                core.Login(User, Password);
                elsewhere.Login(User, Password);
                // The first core reports the transfer, while the second login keeps a working
                // session.
                NextEvent("transferred");
                Assert.NotNull(elsewhere.GetWebtops());
            }
            finally
            {
                elsewhere.Logout();
                ClientCore.SessionProbePeriod = TimeSpan.FromSeconds(30);
            }
        }

        [Fact]
        public void SippHandshakeShutdownNotificationsExpiryAndWildixCallGoThroughTheCore()
        {
            // Collects the notifications that the SIPP messages dispatch through the core.
            var notifications = new Notifications();
            core.NotificationDispatcher = notifications;
            using (var peer = new SippPeer(User))
            {
                core.Login(User, Password);
                var hello = peer.Next<ClientHandshake>();
                Assert.Equal("cli-test", hello.ClientId);
                Assert.Equal(ClientSettings.Current.ClientActivationCode, hello.ActivationCode);

                // A unique vnot name per run, so the handshake event can be matched by its prefix.
                peer.Send(new MirolorHandshake { MirolorUsername = User, VnotName = "test-" + Guid.NewGuid().ToString("N"), DavUrl = Services.Dav.ToString(), DavUsername = Services.DavUser, DavPassword = Services.DavPassword });
                Assert.StartsWith("handshake mrossi test-", NextEvent("handshake"));

                peer.Send(new MirolorShutdown());
                NextEvent("shutdown");

                peer.Send(new Notification { Type = Notification.TypeWarning, Title = "Titolo", Message = "Testo" });
                Wait.Until(() => notifications.Received.Contains("warning Titolo Testo"));

                // A message stamped five minutes in the past makes the core report a wrong client
                // clock.
                peer.Send(new SippMessage(new Nop()) { Timestamp = DateTimeOffset.Now.AddMinutes(-5).ToUnixTimeMilliseconds() });
                NextEvent("wrong time");

                // The call goes the other way, from the core to the broker, where the peer reads
                // it.
                core.SendWildixCall("incoming", "0612345", "Studio Bianchi");
                var call = peer.Next<WildixCall>();
                Assert.Equal(new[] { "incoming", "0612345", "Studio Bianchi" }, new[] { call.Type, call.CallerNum, call.CallerName });
            }
        }

        /// <summary>
        /// Records each notification as "kind title message"; a concurrent bag, because Wait.Until
        /// reads it while the core's dispatch adds to it.
        /// </summary>
        private class Notifications : INotificationDispatcher
        {
            public readonly ConcurrentBag<string> Received = new ConcurrentBag<string>();
            public void OnSuccessNotification(string title, string message) => Received.Add($"success {title} {message}");
            public void OnInformationNotification(string title, string message) => Received.Add($"information {title} {message}");
            public void OnGenericNotification(string title, string message) => Received.Add($"generic {title} {message}");
            public void OnWarningNotification(string title, string message) => Received.Add($"warning {title} {message}");
            public void OnErrorNotification(string title, string message) => Received.Add($"error {title} {message}");
        }
    }
}
