using System.Collections.Generic;
using Mirolor.Common.Core.Client;


namespace Mirolor.Sgd
{
    /// <summary>
    /// Rappresenta una sessione SGD di un utente.
    /// </summary>
    /// <since>1.0</since>
    public class SgdUserSession
    {
        /// <summary>
        /// Identificativo univoco della sessione.
        /// </summary>
        /// <remarks><!CDATA[[
        /// Esempio di valore -> 8195091179759859265
        /// ]]></remarks>
        /// <since>1.0</since>
        public string SessionCookie { get; internal set; }

        /// <summary>
        /// Login univoco dell'utente.
        /// </summary>
        /// <since>1.0</since>
        public string CommonName { get; internal set; }
    }

    /// <summary>
    /// Informazioni sul processo del TCC e sulla connessione remota da aprire.
    /// </summary>
    /// <since>1.0</since>
    public class TccStartInfo
    {
        /// <summary>
        /// Identificativo univoco della sessione.
        /// </summary>
        /// <remarks><!CDATA[[
        /// Esempio di valore -> 8195091179759859265
        /// ]]></remarks>
        /// <since>1.0</since>
        public string ConnectionCookie { get; internal set; }

        /// <summary>
        /// Indirizzo IP o FQDN del server verso il quale aprire la connessione remota.
        /// </summary>
        /// <remarks><!CDATA[[
        /// Esempio di valore -> 192.168.1.3
        /// ]]></remarks>
        /// <since>1.0</since>
        public string Server { get; internal set; }

        /// <summary>
        /// Porta verso il quale aprire la connessione remota.
        /// </summary>
        /// <remarks><!CDATA[[
        /// Esempio di valore -> 3144
        /// ]]></remarks>
        /// <since>1.0</since>
        public string Port { get; internal set; }

        /// <summary>
        /// Versione del TCC richiesta dal server. L'applicazione TCC su cui fare affidamento 
        /// sarà la più recente  disponibile con una versione principale uguale a quella specificata.
        /// </summary>
        /// <remarks><!CDATA[[
        /// Esempio di valore -> 1.0
        /// ]]></remarks>
        /// <since>1.0</since>
        public string Version { get; internal set; }
    }

    /// <summary>
    /// Dettaglio di una singola applicazione, recuperata da una chiamata SOAP searchWebtopContent.
    /// </summary>
    /// <since>1.0</since>
    public class SgdApplication : IApplication
    {
        /// <summary>
        /// Identificativo univoco dell'applicazione.
        /// </summary>
        /// <remarks><!CDATA[[
        /// Esempio di valore -> sia341
        /// ]]></remarks>
        /// <since>1.0</since>
        public string ApplicationName { get; internal set; }

        /// <summary>
        /// Tipologia dell'applicazione.
        /// </summary>
        /// <since>1.0</since>
        public SgdApplicationType ApplicationType { get; internal set; }

        /// <summary>
        /// Nome leggibile dell'applicazione.
        /// </summary>
        /// <remarks><!CDATA[[
        /// Esempio di valore -> Applicazione Mirolor 341
        /// ]]></remarks>
        /// <since>1.0</since>
        public string CommonName { get; internal set; }

        /// <summary>
        /// Numero massimo di istanze che è possibile aprire di questo applicativo.
        /// </summary>
        /// <remarks><!CDATA[[
        /// Esempio di valore -> 4
        /// ]]></remarks>
        /// <since>1.0</since>
        public int MaxInstances { get; internal set; }

        /// <summary>
        /// URL verso cui collegarsi per avviare l'applicazione.
        /// </summary>
        /// <remarks><!CDATA[[
        /// Esempio di valore -> vega://localhost:3146/esem02sveg
        /// ]]></remarks>
        /// <since>1.0</since>
        public string Location { get; internal set; }
    }

    /// <summary>
    /// Rappresenta la sessione di una applicazione, recuperata dalla ricerca delle sessioni attive.
    /// </summary>
    /// <since>1.0</since>
    public class SgdEmulatorSession : IEmulatorSession
    {
        /// <summary>
        /// Identificativo univoco della sessione.
        /// </summary>
        /// <remarks><!CDATA[[
        /// Esempio di valore -> 32769.6
        /// ]]></remarks>
        /// <since>1.0</since>
        public string SessionId { get; internal set; }

        /// <summary>
        /// Data di avvio della sessione in millisecondi.
        /// </summary>
        /// <remarks><!CDATA[[
        /// Esempio di valore -> 1557845934961
        /// ]]></remarks>
        /// <since>1.0</since>
        public long LaunchTime { get; internal set; }

        /// <summary>
        /// Identificativo univoco dell'applicazione a cui la sessione fa capo.
        /// </summary>
        /// <remarks><!CDATA[[
        /// Esempio di valore -> sia341
        /// ]]></remarks>
        /// <since>1.0</since>
        public string ApplicationName { get; internal set; }
    }

    /// <summary>
    /// Rappresenza il risultato di una chiamata all'interfaccia emulatorsession.
    /// </summary>
    /// <since>1.0</since>
    public class SgdEmulatorSessionActionResult
    {
        /// <summary>
        /// Identificativo univoco della sessione.
        /// </summary>
        /// <remarks><!CDATA[[
        /// Esempio di valore -> "32769.6"
        /// ]]></remarks>
        /// <since>1.0</since>
        public string SessionId { get; internal set; }
    }

    /// <summary>
    /// Descrizione di un'applicazione utilizzata da SGD.
    /// </summary>
    /// <since>1.0</since>
    public class ApplicationStatus : IApplicationStatus
    {
        /// <summary>
        /// Descrizione dell'applicazione.
        /// </summary>
        /// <since>1.0</since>
        public IApplication Application { get; internal set; }

        /// <summary>
        /// Sessioni attive dell'applicazione.
        /// </summary>
        /// <since>1.0</since>
        public ICollection<IEmulatorSession> Sessions { get; internal set; }

        /// <summary>
        /// Crea una descrizione dell'applicazione istanziando la classe builder con i corretti valori di default.
        /// </summary>
        /// <param name="app">applicazione in uso dall'utente</param>
        /// <returns>una descrizione di un'applicazione</returns>
        /// <since>1.0</since>
        public static ApplicationStatus Of(IApplication app) => new Builder().Application(app).Build();

        /// <summary>
        /// Crea un istanza initializzata con i valori di default della classe builder.
        /// </summary>
        /// <returns>un istanza del builder inizializzata</returns>
        /// <since>1.0</since>
        public static Builder Create() => new Builder();

        /// <summary>
        /// Classe builder per la descrizione di applicazioni SGD.
        /// </summary>
        /// <since>1.0</since>
        public class Builder
        {
            /// <summary>
            /// Build returns this same instance, so any later call on the builder also changes
            /// objects it has already returned.
            /// </summary>
            private readonly ApplicationStatus _sgdAppStat = new ApplicationStatus();

            /// <summary>
            /// Applicazione di cui costruire la descrizione.
            /// </summary>
            /// <param name="app">applicazione SGD</param>
            /// <returns>un builder per la descrizione delle applicazioni</returns>
            /// <since>1.0</since>
            public Builder Application(IApplication app)
            {
                // Sessions stays null unless Session is called, unlike the lists that
                // GetApplications creates.
                _sgdAppStat.Application = app;
                return this;
            }

            /// <summary>
            /// Sessioni attive sull'applicazione.
            /// </summary>
            /// <param name="sessions">sessioni di lavoro sull'applicazione</param>
            /// <returns>un builder per la descrizione delle applicazioni</returns>
            /// <since>1.0</since>
            public Builder Session(IList<IEmulatorSession> sessions)
            {
                _sgdAppStat.Sessions = sessions;
                return this;
            }

            /// <summary>
            /// Crea la descrizione SGD dell'applicazione.
            /// </summary>
            /// <returns>descrizione di un'applicazione</returns>
            /// <since>1.0</since>
            public ApplicationStatus Build() => _sgdAppStat;
        }
    }
}
