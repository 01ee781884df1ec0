/*
 * Drives one client login from start to end. Login opens an SGD session, unless the configuration
 * is in NoMachine mode, and starts a timer that probes it for a transfer; it then records the
 * login and starts SIPP on a background thread. A handshake timer resends ClientHandshake until
 * the server's MirolorHandshake arrives; that answer stops the timer and starts the check-in
 * watcher and the uploader on the same SIPP client. Application actions go either to the list of
 * NoMachine player processes or to the SGD client, and success or failure is reported through
 * events. The message handlers are registered once, in the constructor, on a MessageProcessor that
 * every later SIPP client shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Serilog;
using Mirolor.Client.Config;
using Mirolor.Client.NoMachine;
using Mirolor.Common.Core.Client;
using Mirolor.Common.Core.Sipp;
using Mirolor.Sgd;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Api.Payloads;
using Mirolor.Sipp.Core;
using Mirolor.Sipp.Core.Handlers;
using Mirolor.Sipp.Core.OSWatcher;

namespace Mirolor.Client.Core
{
    /// <summary>
    /// Joins the parts of the client: the SGD session (or NoMachine in its mode) with its TCC
    /// process, the SIPP connection with every message handler, the check-in watcher and the
    /// upload folders.
    /// </summary>
    public class ClientCore : IClientCore
    {
        /// <summary>
        /// Service names reported in the login, handshake, shutdown and session-update events.
        /// </summary>
        private const string SgdServiceName = "SGD";
        private const string NoMachineServiceName = "NoMachine";

        /// <summary>
        /// How often the SGD session is probed for a transfer to another client.
        /// </summary>
        internal static TimeSpan SessionProbePeriod { get; set; } = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Read once, at construction; every login and handler built here uses this same
        /// configuration object.
        /// </summary>
        private readonly IClientConfiguration configuration = ConfigurationFactory.GetClientConfiguration();
        private readonly MessageProcessor processor = new MessageProcessor();
        private readonly NotificationHandler notificationHandler = new NotificationHandler();
        /// <summary>
        /// Started with the SIPP client on each MirolorHandshake and stopped on Logout.
        /// </summary>
        private readonly IFileUploader uploader;
        private readonly ITccStarter tccStarter;
        /// <summary>
        /// NoMachine players launched by this client. Every access locks the list itself, because
        /// timer, handler and caller threads can reach it.
        /// </summary>
        private readonly List<NoMachineEmulatorSession> nxSessions = new List<NoMachineEmulatorSession>();

        /// <summary>
        /// Null in NoMachine mode, and after Logout; assigned only once StartClient has succeeded.
        /// </summary>
        private ISgdClient sgdClient;
        /// <summary>
        /// Replaced at each login; StartSippConnection compares against it to detect a stale
        /// client.
        /// </summary>
        private ActiveMqSippClient sippClient;
        private IMirolorTestiWatcher testiWatcher;
        private Timer handshakeTimer;
        private Timer sessionProbeTimer;
        /// <summary>
        /// Pairs each Login with its Logout in UserLoginTracer; null while nobody is logged in.
        /// </summary>
        private string loginId;

        public event EventHandler<ClientUpdateEventArgs> OnClientSessionUpdate;
        public event EventHandler OnClientSessionTransferred;
        public event EventHandler<ClientExceptionEventArgs> OnClientException;
        public event EventHandler<ClientHandshakeEventArgs> OnClientHandshake;
        public event EventHandler<ClientUpdateEventArgs> OnClientLogin;
        public event EventHandler OnClientLogout;
        public event EventHandler<MirolorShutdownEventArgs> OnMirolorShutdown;
        public event EventHandler OnWrongClientTime;

        public INotificationDispatcher NotificationDispatcher
        {
            // Forwards to the handler that is registered on the processor, so the dispatcher can
            // be set or changed at any time after construction.
            get => notificationHandler.NotificationDispatcher;
            set => notificationHandler.NotificationDispatcher = value;
        }

        public ClientCore()
        {
            // Both helpers live for the whole object, across logins.
            tccStarter = new SgdTccStarter(configuration);
            uploader = new FileUploader(DependencyFactory.CreateBackupper(), configuration);
            // Failures inside message processing reach the same OnClientException path as failures
            // in the client's own calls.
            processor.OnMessageProcessorException += (s, e) => RaiseException(e.Exception);
            RegisterHandlers();
        }

        /// <summary>
        /// ServiceUri is null in NoMachine mode, so events then carry only the service name.
        /// </summary>
        private string ServiceName => configuration.IsNoMachineMode() ? NoMachineServiceName : SgdServiceName;

        private Uri ServiceUri => configuration.IsNoMachineMode() ? null : configuration.SgdUrl;

        private ClientUpdateEventArgs CurrentService() => new ClientUpdateEventArgs { ServiceName = ServiceName, ServiceUri = ServiceUri };

        #region login and logout

        /// <summary>
        /// The order matters. If the SGD StartClient throws, no probe timer, login id or SIPP
        /// connection is created. The probe timer's first call comes one SessionProbePeriod after
        /// login, not at once.
        /// </summary>
        public void Login(string username, string password)
        {
            if (!configuration.IsNoMachineMode())
            {
                var client = new SgdClient(configuration.SgdUrl);
                client.StartClient(tccStarter, username, password, configuration.ClientId);
                sgdClient = client;
                sessionProbeTimer = new Timer(ProbeSession, null, SessionProbePeriod, SessionProbePeriod);
            }
            // A fresh GUID for each login, so a repeated login by the same user is traced
            // separately.
            loginId = Guid.NewGuid().ToString();
            UserLoginTracer.Instance.Login(loginId, username, DateTime.Now);
            OnClientLogin?.Invoke(this, CurrentService());
            // Returns at once; the broker connection and the handshake continue on the
            // "sipp-start" thread.
            StartSipp(username, password);
        }

        public void Logout()
        {
            // Timers go first, so that no handshake or transfer probe fires while the connections
            // are being torn down.
            StopTimers();
            // The watcher's resync sends check-ins, so it stops while SIPP is still connected.
            testiWatcher?.Stop();
            testiWatcher = null;
            // Stopped before the SIPP client, which it was started with.
            uploader.StopUploader();
            sippClient?.StopClient();
            sippClient = null;
            // The failure is logged only, so that the rest of the logout still runs.
            try
            {
                // A session already taken over by another client can no longer be ended.
                sgdClient?.StopClient();
            }
            catch (Exception e)
            {
                Log.Warning(e, "Chiusura della sessione SGD non riuscita");
            }
            sgdClient = null;
            lock (nxSessions)
            {
                nxSessions.ForEach(KillQuietly);
                nxSessions.Clear();
            }
            // A Logout without a prior Login, or a second Logout, skips the tracer; the logout
            // event is raised either way.
            if (loginId != null) UserLoginTracer.Instance.Logout(loginId);
            loginId = null;
            OnClientLogout?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// In SGD mode the TCC process is restarted. If SIPP exists, the old handshake timer is
        /// disposed and the same client reconnects on a new thread, which then creates a fresh
        /// handshake timer. Any exception makes it return false after raising OnClientException.
        /// </summary>
        public bool RestartClient()
        {
            try
            {
                sgdClient?.RestartTccClient(tccStarter);
                if (sippClient != null)
                {
                    handshakeTimer?.Dispose();
                    StartSippConnection(sippClient);
                }
                OnClientSessionUpdate?.Invoke(this, CurrentService());
                return true;
            }
            catch (Exception e)
            {
                RaiseException(e);
                return false;
            }
        }

        /// <summary>
        /// Runs on a timer thread. The comparison with true treats a null sgdClient (NoMachine mode
        /// or after logout) as not transferred. A detected transfer disposes the timer to stop
        /// further probes. Errors are only logged, so the probe runs again in the next period.
        /// </summary>
        private void ProbeSession(object state)
        {
            try
            {
                if (sgdClient?.IsSessionTransferred() == true)
                {
                    sessionProbeTimer?.Dispose();
                    sessionProbeTimer = null;
                    OnClientSessionTransferred?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, "Verifica della sessione SGD non riuscita");
            }
        }

        private void StopTimers()
        {
            sessionProbeTimer?.Dispose();
            sessionProbeTimer = null;
            handshakeTimer?.Dispose();
            handshakeTimer = null;
        }

        #endregion

        #region applications

        /// <summary>
        /// In NoMachine mode it first drops players whose process is missing or has exited, then
        /// returns a single DesktopMode status that holds the remaining sessions. Otherwise the SGD
        /// client lists the applications. On any failure it raises OnClientException and returns
        /// null.
        /// </summary>
        public ICollection<IApplicationStatus> GetWebtops()
        {
            try
            {
                if (configuration.IsNoMachineMode())
                {
                    lock (nxSessions)
                    {
                        nxSessions.RemoveAll(s => s.ProcessRef == null || s.ProcessRef.HasExited);
                        return new List<IApplicationStatus>
                        {
                            ApplicationStatus.Create().Application(NoMachineApplication.DesktopMode)
                                .Session(nxSessions.Cast<IEmulatorSession>().ToList()).Build()
                        };
                    }
                }
                return sgdClient.GetApplications();
            }
            catch (Exception e)
            {
                RaiseException(e);
                return null;
            }
        }

        /// <summary>
        /// Returns false at once when autostart is off. NoMachine mode launches the desktop once,
        /// with no retries. In SGD mode the application list is read again on each attempt, and the
        /// main application is matched by either its application name or its common name.
        /// </summary>
        public bool StartMainApplication()
        {
            if (!configuration.SgdAutostartMainApplication) return false;
            if (configuration.IsNoMachineMode()) return StartApplication(NoMachineApplication.DesktopMode);

            // Example: with SgdAutostartMaxRetries set to 3 and the application never found, there
            // are three lookups and three sleeps, including one after the last attempt, and then
            // false. A value of 0 returns false without any lookup.
            for (int attempt = 0; attempt < configuration.SgdAutostartMaxRetries; attempt++)
            {
                try
                {
                    var main = sgdClient.GetApplications()
                        .Select(status => status.Application).OfType<SgdApplication>()
                        .FirstOrDefault(app => app.ApplicationName == configuration.SgdMainApplicationName
                                               || app.CommonName == configuration.SgdMainApplicationName);
                    if (main != null)
                    {
                        // tryResume asks the SGD client to resume an existing session for the
                        // application rather than start a second one.
                        sgdClient.StartEmulatorSession(main, tryResume: true);
                        OnClientSessionUpdate?.Invoke(this, CurrentService());
                        return true;
                    }
                    Log.Information("Applicazione principale {name} non trovata", configuration.SgdMainApplicationName);
                }
                catch (Exception e)
                {
                    Log.Warning(e, "Avvio dell'applicazione principale non riuscito");
                }
                Thread.Sleep(configuration.SgdAutostartRetryDelay);
            }
            return false;
        }

        /// <summary>
        /// A NoMachine application launches a player, and its process is recorded here so that it
        /// can be listed and killed later. Every other application is cast to SgdApplication; an
        /// application of any other type throws InvalidCastException, which RunApplicationAction
        /// turns into false.
        /// </summary>
        public bool StartApplication(IApplication toStart)
        {
            return RunApplicationAction(() =>
            {
                if (toStart is NoMachineApplication nxApp)
                {
                    var nxSession = NoMachineService.Launch(nxApp);
                    lock (nxSessions)
                    {
                        // SessionId is the process id, or null when the launch gave no process.
                        // LaunchTime is the player's start time in Unix milliseconds.
                        nxSessions.Add(new NoMachineEmulatorSession.Builder()
                            .ProcessRef(nxSession.ProcessRef)
                            .SessionId(nxSession.ProcessRef?.Id.ToString())
                            .LaunchTime(new DateTimeOffset(nxSession.StartTime).ToUnixTimeMilliseconds())
                            .ApplicationName(nxApp.ApplicationName)
                            .Build());
                    }
                }
                else
                {
                    sgdClient.StartEmulatorSession((SgdApplication)toStart);
                }
            });
        }

        /// <summary>
        /// A NoMachine session is killed and then removed from the list; any other session goes to
        /// the SGD client as an SgdEmulatorSession.
        /// </summary>
        public bool StopApplication(IEmulatorSession toStop)
        {
            return RunApplicationAction(() =>
            {
                if (toStop is NoMachineEmulatorSession nxSession)
                {
                    KillQuietly(nxSession);
                    lock (nxSessions) nxSessions.Remove(nxSession);
                }
                else
                {
                    sgdClient.StopEmulatorSession((SgdEmulatorSession)toStop);
                }
            });
        }

        public bool ResumeApplication(IEmulatorSession toResume)
        {
            // A NoMachine session has no resume: its player is still open.
            if (toResume is NoMachineEmulatorSession) return false;
            return RunApplicationAction(() => sgdClient.ResumeEmulatorSession((SgdEmulatorSession)toResume));
        }

        /// <summary>
        /// Shared wrapper for the application actions: on success it raises OnClientSessionUpdate
        /// and returns true; on an exception it raises OnClientException and returns false.
        /// </summary>
        private bool RunApplicationAction(Action action)
        {
            try
            {
                action();
                OnClientSessionUpdate?.Invoke(this, CurrentService());
                return true;
            }
            catch (Exception e)
            {
                RaiseException(e);
                return false;
            }
        }

        /// <summary>
        /// Kills only a process that is still running. A failure is logged at debug level and never
        /// thrown, so Logout and StopApplication carry on.
        /// </summary>
        private static void KillQuietly(NoMachineEmulatorSession session)
        {
            try
            {
                if (session.ProcessRef?.HasExited == false) session.ProcessRef.Kill();
            }
            catch (Exception e)
            {
                Log.Debug(e, "Chiusura NoMachine non riuscita");
            }
        }

        #endregion

        #region SIPP

        /// <summary>
        /// Sends the call notice over the SIPP client of the current login.
        /// </summary>
        public void SendWildixCall(string type, string callerNumber, string callerName)
        {
            sippClient.SendPayload(new WildixCall { Type = type, CallerNum = callerNumber, CallerName = callerName });
        }

        private void StartSipp(string username, string password)
        {
            // The broker is reached with the user's own login credentials and this client's id.
            // The shared processor means every registered handler serves the new connection.
            sippClient = new ActiveMqSippClient(
                new ActiveMqConfig(configuration.SippBrokerUrl, username, password, configuration.ClientId),
                new JsonSippMessageSerializer(), processor, new SippWebDavClient(), DependencyFactory.CreateTempHelper());
            StartSippConnection(sippClient);
        }

        /// <summary>
        /// StartClient blocks while it retries an unreachable broker, so it runs on its own thread;
        /// once connected, the client handshake is sent until the server answers.
        /// </summary>
        private void StartSippConnection(ActiveMqSippClient client)
        {
            // StartClient can block for a long time, so it runs on a background thread that will
            // not keep the process alive.
            new Thread(() =>
            {
                client.StartClient();
                // If Logout or a new login replaced sippClient while StartClient was blocking, no
                // handshake timer is created for the stale client.
                if (client == sippClient)
                {
                    // The first ClientHandshake goes out at once, then again every
                    // SippClientHandshakeTimer, until OnMirolorHandshake disposes the timer.
                    handshakeTimer = new Timer(SendClientHandshake, client, TimeSpan.Zero, configuration.SippClientHandshakeTimer);
                }
            }) { IsBackground = true, Name = "sipp-start" }.Start();
        }

        /// <summary>
        /// The client comes from the timer state, so each timer keeps sending to the client it was
        /// created for. A failed send is logged, and the next tick tries again.
        /// </summary>
        private void SendClientHandshake(object state)
        {
            try
            {
                ((ActiveMqSippClient)state).SendPayload(new ClientHandshake
                {
                    ClientId = configuration.ClientId,
                    ActivationCode = configuration.ClientActivationCode,
                });
            }
            catch (Exception e)
            {
                Log.Warning(e, "Invio ClientHandshake non riuscito");
            }
        }

        /// <summary>
        /// Called by MirolorHandshakeHandler when the server answers. Any previous watcher is
        /// stopped before the new one starts, so a repeated handshake (for example after
        /// RestartClient) leaves just one watcher running.
        /// </summary>
        private void OnMirolorHandshake(string mirolorUsername, string vnotName, string vnotDescription)
        {
            handshakeTimer?.Dispose();
            handshakeTimer = null;
            sippClient.setVnotName(vnotName);
            testiWatcher?.Stop();
            testiWatcher = new MirolorTestiWatcher(sippClient, new JsonSippMessageSerializer());
            testiWatcher.Start();
            uploader.StartUploader(sippClient);
            OnClientHandshake?.Invoke(this, new ClientHandshakeEventArgs
            {
                Username = mirolorUsername,
                VnotName = vnotName,
                VnotDescription = vnotDescription,
                ServiceName = ServiceName,
                ServiceUri = ServiceUri,
            });
        }

        private void RegisterHandlers()
        {
            // One temp helper and one resolver are shared by the save and e-signature handlers.
            // Saved files resolve against the user profile and desktop folders.
            var tempHelper = DependencyFactory.CreateTempHelper();
            var resolver = new SimpleSaveDestinationResolver(
                Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
                Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), tempHelper);
            var eSign = new ESignHelper(tempHelper, resolver, configuration);

            Register(new MirolorHandshakeHandler(OnMirolorHandshake));
            Register(new MirolorShutdownHandler(() => OnMirolorShutdown?.Invoke(this,
                new MirolorShutdownEventArgs { ServiceName = ServiceName, ServiceUri = ServiceUri })));
            Register(new NopHandler());
            Register(notificationHandler);
            Register(new OpenFileHandler(OpenHelper.OpenFile));
            Register(new BrowseToHandler(OpenHelper.BrowseTo));
            Register(new SaveFileHandler(new FileSaver(configuration, resolver, DependencyFactory.CreateBackupper())));
            Register(new CheckoutFileHandler(CheckoutFileHelper.CheckoutFile));
            Register(new FileIdChangeHandler());
            Register(new DeleteFileHandler());
            Register(new PrintPsFileHandler(new FilePrinter(configuration).PrintPsFileAskUser));
            Register(new SendMailHandler(new MailHelper(configuration).SendMail));
            Register(new PhoneCallHandler(new PhoneCallHelper(configuration).PhoneCall));
            Register(new OpenTeamviewerHandler(DependencyFactory.CreateTeamviewerOpener()));
            Register(new TextToSpeechHandler(new TextToSpeechHelper(configuration).TextToSpeech));
            Register(new InviaUnicoSisterHandler(new UnicoSisterHelper(configuration).SaveXmlToDesktopFolder));
            Register(new ProspettoScadenzeHandler(ProspettoScadenzeHelper.OpenProspettoScadenze));
            Register(new PresentazioneAttoHandler { Opener = PresentazioneAttoHelper.OpenPresentazioneAtto });
            Register(new ExportFedraHandler(new FedraHelper(configuration).ExportPraticaFedra));
            Register(new VerifySignHandler(eSign.LaunchVerifier));
            Register(new SignFilesHandler(eSign.SignFiles));
            Register(new PctLoginHandler(new PctHelper(configuration).LoginOtp));
            Register(new GoogleAuthHandler(GoogleAuthHelper.RequestAuthCode));
            Register(new OAuthHandler<NotartelAuthCodeRequest, NotartelAuthCodeResponse>(OAuthHelper.RequestAuthCode, NotartelAuthCodeResponse.Create));
            Register(new OAuthHandler<InfocamereAuthCodeRequest, InfocamereAuthCodeResponse>(OAuthHelper.RequestAuthCode, InfocamereAuthCodeResponse.Create));
            Register(new GetClipboardHandler(ClipboardHelper.GetClipboard));
            Register(new GetDatiCNSHandler(DatiCNSHelper.GetDatiCNS));
        }

        /// <summary>
        /// Every handler registered here gets a TTL verifier, with a TTL taken from SippMessageTTL
        /// in seconds (for example, 60 gives 60 seconds). Any expired message raises
        /// OnWrongClientTime.
        /// </summary>
        private void Register<T>(AbstractSippMessageHandler<T> handler) where T : ISippPayload
        {
            handler.TTLVerifier = new SimpleTTLVerifier { TTL = TimeSpan.FromSeconds(configuration.SippMessageTTL) };
            handler.OnMessageExpired += (s, e) => OnWrongClientTime?.Invoke(this, EventArgs.Empty);
            processor.AddMessageHandler(handler);
        }

        #endregion

        /// <summary>
        /// Logs first, so the error is recorded even when no one subscribes to OnClientException.
        /// </summary>
        private void RaiseException(Exception e)
        {
            Log.Error(e, "Errore del client");
            OnClientException?.Invoke(this, new ClientExceptionEventArgs { Exception = e });
        }
    }
}
