using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using Mirolor.Common.Core.Client;
using Mirolor.Sgd.Soap.WebtopSession;
using Mirolor.Sgd.Soap.WebtopContent;
using Mirolor.Sgd.Soap.EmulatorSession;
using SearchWebtopRequest = Mirolor.Sgd.Soap.WebtopContent.searchWebtopContentRequest;
using SearchSessionRequest = Mirolor.Sgd.Soap.EmulatorSession.searchRequest;
using Item = Mirolor.Sgd.Soap.EmulatorSession.Item;

namespace Mirolor.Sgd
{
    /// <summary>
    /// Gestisce le eccezioni derivanti dallo stato della connessione del client SGD (e.g. tentativi di utilizzo
    /// di una sessione inesistente / non aperta / non valida).
    /// </summary>
    /// <since>1.0</since>
    public class SgdClientStatusException : Exception
    {
        /// <summary>
        /// Costruttore di default.
        /// </summary>
        /// <since>1.0</since>
        public SgdClientStatusException()
        {
        }

        /// <summary>
        /// Costruttore che accetta in input il messaggio da mostrare all'utente.
        /// </summary>
        /// <param name="message">messaggio da mostrare all'utente</param>
        /// <since>1.0</since>
        public SgdClientStatusException(string message) : base(message)
        {
        }


        /// <summary>
        /// Costruttore che accetta in input il messaggio di errore e una eccezione annidata.
        /// </summary>
        /// <param name="message">messaggio di errore</param>
        /// <param name="innerException">eccezione annidata</param>
        /// <since>1.0</since>
        public SgdClientStatusException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Client per Secure Global Desktop utilizzato dall'applicazione.
    /// </summary>
    /// <since>1.0</since>
    public class SgdClient : ISgdClient
    {
        /// <summary>
        /// Fault code name the server returns when the session cookie is no longer valid;
        /// IsSessionTransferred treats it as a takeover by another device.
        /// </summary>
        internal const string FaultInvalidSessionCookie = "Client.InvalidSessionCookie";

        /// <summary>
        /// Attribute set requested in every search, so that webtop and session searches return
        /// comparable data.
        /// </summary>
        private const string LocalAttrs = "localattributes";
        private const string OptionMayResume = "mayresume";
        private const string OptionFqn = "fullyqualifiedname";

        // Parametri privati.

        internal const string Version = "1.0.0";

        /// <summary>
        /// Sent to setTCCConfiguration as the client's user agent string, together with Version and
        /// the "java" client type.
        /// </summary>
        internal const string UserAgent = "Mozilla/5.0 (Windows NT 6.1; Win64; x64; rv:47.0) Gecko/20100101 Firefox/47.0";
        
        /// <summary>
        /// The three service proxies are internal and settable so a different implementation can be
        /// put in place of the SOAP clients.
        /// </summary>
        internal ITarantellaWebtopSession WebtopSessionService { get; set; }
        
        internal ITarantellaWebtopContent WebtopContentService { get; set; }

        internal ITarantellaEmulatorSession EmulatorSessionService { get; set; }

        /// <summary>
        /// Parsers are replaceable in the same way; each one turns the XML string of one kind of
        /// response into a bean.
        /// </summary>
        internal ISgdResponseParser<SgdUserSession> UserSessionParser { get; set; } = new SgdUserSessionParser();

        internal ISgdResponseParser<TccStartInfo> TccStartInfoParser { get; set; } = new TccStartInfoParser();

        internal ISgdResponseParser<IList<SgdApplication>> SearchWebtopParser { get; set; } = new SearchWebtopParser();

        internal ISgdResponseParser<IList<SgdEmulatorSession>> SearchEmulatorSessionsParser { get; set; } = new SearchEmulatorSessionsParser();

        internal ISgdResponseParser<SgdEmulatorSessionActionResult> EmulatorSessionActionParser { get; set; } = new EmulatorSessionActionParser();

        public Uri BaseServerUrl { get; private set; }

        /// <summary>
        /// Null until StartClient completes and again after StopClient; every session-bound call
        /// checks it through CheckSession.
        /// </summary>
        internal SgdUserSession CurrentSession { get; set; }

        internal TccStartInfo CurrentSessionStartInfo { get; set; }

        /// <summary>
        /// Only the last process started is tracked; KillTccProcess always clears it.
        /// </summary>
        internal Process TccProcess { get; set; }

        /// <summary>
        /// The service paths are relative, so a base URL whose path lacks a trailing slash loses
        /// its last segment when combined.
        /// </summary>
        public SgdClient(Uri serverBaseUrl)
        {
            this.BaseServerUrl = serverBaseUrl;
            // Istanzio la classe del proxy soap relativa al servizio dei documenti e delle sessioni
            WebtopSessionService = new TarantellaWebtopSessionClient(TarantellaWebtopSessionClient.EndpointConfiguration.webtopsession, new Uri(serverBaseUrl, "axis/services/document/webtopsession").ToString());
            WebtopContentService =
                 new TarantellaWebtopContentClient(TarantellaWebtopContentClient.EndpointConfiguration.webtopcontent, new Uri(serverBaseUrl, "axis/services/document/webtopcontent").ToString());
            EmulatorSessionService =
                new TarantellaEmulatorSessionClient(TarantellaEmulatorSessionClient.EndpointConfiguration.emulatorsession, new Uri(serverBaseUrl, "axis/services/document/emulatorsession").ToString());
        }

        /// <summary>
        /// Restituisce l'elenco delle applicazioni disponibili sul webtop dell'utente.
        /// </summary>
        /// <returns>l'elenco delle applicazioni disponibili sul webtop dell'utente</returns>
        /// <since>1.0</since>
        public ICollection<IApplicationStatus> GetApplications()
        {
            // Throws SgdClientStatusException when no user session is open.
            CheckSession();
            // Both searches use the catch-all filter, so the list holds everything visible to the
            // session.
            var responseApplications = WebtopContentService.searchWebtopContent(new SearchWebtopRequest(CurrentSession.SessionCookie, "(objectclass=*)", new[] { LocalAttrs }));
            IList<SgdApplication> applications = SearchWebtopParser.ParseResponse(responseApplications.@return);

            // Ricerco tutte le sessioni attive
            var responseSessions = EmulatorSessionService.search(new SearchSessionRequest(CurrentSession.SessionCookie, "(objectclass=*)", new[] { LocalAttrs }));
            IList<SgdEmulatorSession> sessions = SearchEmulatorSessionsParser.ParseResponse(responseSessions.@return);

            // An application with no running sessions still appears, with an empty Sessions list.
            var result = new List<IApplicationStatus>();
            // Per ciascuna applicazione, recupero le informazioni relative alle sue sessioni
            foreach (var app in applications)
            {
                var stat = new ApplicationStatus { Application = app, Sessions = new List<IEmulatorSession>() };
                // Sessions are matched to applications by exact, case-sensitive ApplicationName; a
                // session whose name matches no application is left out.
                foreach (var session in sessions)
                {
                    if (session.ApplicationName == app.ApplicationName)
                    {
                        stat.Sessions.Add(session);
                    }
                }
                result.Add(stat);
            }
            return result;
        }

        /// <summary>
        /// Order matters: authenticate, configure TCC, start TCC, launch the process, and only then
        /// publish CurrentSession. If any step after authentication throws, the new server session is
        /// ended and CurrentSession keeps its previous value.
        /// </summary>
        public void StartClient(ITccStarter tccStarter, string username, string password, string clientId, string locale = "it")
        {
            if (tccStarter == null)
            {
                throw new ArgumentNullException(nameof(tccStarter));
            }
            var responseUserSession = WebtopSessionService.authenticate(username, password, clientId, locale);
            var userSession = UserSessionParser.ParseResponse(responseUserSession);

            try
            {
                // The TCC configuration must be set on the new cookie before startTCC is called for
                // it.
                WebtopSessionService.setTCCConfiguration(userSession.SessionCookie, UserAgent, new Uri(BaseServerUrl, "sgd/tcc").ToString(), Version, "java");

                // Avvio una sessione attraverso una chiamata SOAP
                var responseStart = WebtopSessionService.startTCC(userSession.SessionCookie, "", "", "");
                // Kept so RestartTccClient can relaunch the process without authenticating again.
                CurrentSessionStartInfo = TccStartInfoParser.ParseResponse(responseStart);

                // Avvio un processo che esegue il TCC
                TccProcess = tccStarter.StartTcc(CurrentSessionStartInfo);
            }
            catch
            {
                // The session just authenticated is ended, so it does not stay open on the server.
                WebtopSessionService.endSession(userSession.SessionCookie, true);
                throw;
            }

            // Assigned last, so a failed start never leaves a half-open session visible to other
            // calls.
            CurrentSession = userSession;
        }

        /// <summary>
        /// Riavvia il processo del TCC.
        /// </summary>
        /// <param name="tccStarter">riavviatore del TCC</param>
        /// <since>1.0</since>
        public void RestartTccClient(ITccStarter tccStarter)
        {
            // La kill del processo è un'operazione bloccante
            KillTccProcess();

            // Without start info from a previous StartClient, the old process is only killed and
            // nothing is started again.
            if (CurrentSessionStartInfo != null)
            {
                // Avvio un processo che esegue il TCC
                TccProcess = tccStarter.StartTcc(CurrentSessionStartInfo);
            }
        }


        /// <summary>
        /// Chiude la sessione del TCC.
        /// </summary>
        /// <since>1.0</since>
        public void StopClient()
        {
            // The finally block clears the state even when endSession fails, so the client always
            // ends up in the "no session" state.
            try
            {
                KillTccProcess();

                // With no open session only the local process is stopped and no call goes to the
                // server.
                if (CurrentSession != null)
                {
                    // Chiudo la sessione utente
                    WebtopSessionService.endSession(CurrentSession.SessionCookie, true);
                }
            }
            finally
            {
                CurrentSession = null;
                CurrentSessionStartInfo = null;
            }
        }

        /// <summary>
        /// Failures from Kill, such as a process that has already exited, are swallowed; the
        /// process is disposed and the reference cleared either way.
        /// </summary>
        private void KillTccProcess()
        {
            try
            {
                try
                {
                    TccProcess?.Kill();
                }
                catch (Exception)
                {
                    // Mi mangio l'eccezione. Meglio skippare che mandare in crash l'applicazione
                }
            }
            finally
            {
                TccProcess?.Dispose();
                TccProcess = null;
            }
        }

        /// <summary>
        /// The fully qualified name option is always sent; the resume option is added only when
        /// tryResume is true.
        /// </summary>
        public SgdEmulatorSessionActionResult StartEmulatorSession(SgdApplication application, bool tryResume = false)
        {
            if (application == null)
            {
                throw new ArgumentNullException(nameof(application));
            }
            CheckSession();

            Item[] options;
            if (tryResume)
            {
                options = new[]
                {
                    new Item { key = OptionFqn, value = "true"},
                    new Item {key = OptionMayResume, value = "true"}
                };
            }
            else
            {
                options = new[]
                {
                    new Item { key = OptionFqn, value = "true"},
                };
            }

            // The server call uses the application name alone, so the object only has to carry a
            // matching ApplicationName.
            var response = EmulatorSessionService.startSession(new startSessionRequest(CurrentSession.SessionCookie, application.ApplicationName, options));
            return EmulatorSessionActionParser.ParseResponse(response.@return);
        }


        public SgdEmulatorSessionActionResult ResumeEmulatorSession(SgdEmulatorSession session)
        {
            if (session == null)
            {
                throw new ArgumentNullException(nameof(session));
            }
            CheckSession();

            var response = EmulatorSessionService.resumeSession(CurrentSession.SessionCookie, session.SessionId);
            return EmulatorSessionActionParser.ParseResponse(response);
        }

        public void StopEmulatorSession(SgdEmulatorSession session)
        {
            if (session == null)
            {
                throw new ArgumentNullException(nameof(session));
            }
            CheckSession();

            EmulatorSessionService.endSession(CurrentSession.SessionCookie, session.SessionId);
        }

        /// <summary>
        /// Uses a cheap search as a probe. Only the invalid-cookie fault counts as a transfer; any
        /// other fault is rethrown.
        /// </summary>
        public bool IsSessionTransferred()
        {
            CheckSession();

            try
            {
                 WebtopContentService.searchWebtopContent(new SearchWebtopRequest(CurrentSession.SessionCookie, "(objectclass=*)", new[] { LocalAttrs }));
            }
            catch (FaultException e)
            {
                 // Code may be null, and the null-conditional operator covers that case.
                 if (e.Code?.Name == FaultInvalidSessionCookie)
                 {
                     return true;
                 }
                 throw;
            }
            return false;
        }

        private void CheckSession()
        {
            if (CurrentSession == null)
            {
                throw new SgdClientStatusException(Resources.ErrInvalidSession);
            }
        }
    }
}
