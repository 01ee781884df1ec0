using Mirolor.Common.Core.Client;
using System;
using System.Collections.Generic;

namespace Mirolor.Sgd
{
    /// <summary>
    /// Contract for driving the gateway client and its emulator sessions. RestartTccClient takes no
    /// username, password, client ID or locale, so a restart can only work with values an earlier
    /// StartClient call supplied.
    /// </summary>
    public interface ISgdClient
    {
        /// <summary>
        /// Metodo per avviare il tcc client
        /// </summary>
        /// <param name="tccStarter">tcc starter</param>
        /// <param name="username">username SGD</param>
        /// <param name="password">password SGD</param>
        /// <param name="clientId">client ID</param>
        /// <param name="locale">lingua</param>
        void StartClient(ITccStarter tccStarter, string username, string password, string clientId, string locale);

        /// <summary>
        /// Uri del server su cui è installato SGD
        /// </summary>
        Uri BaseServerUrl { get; }

        /// <summary>
        /// Ferma il TCC Client
        /// </summary>
        void StopClient();

        /// <summary>
        /// Riavvia il TCC Client
        /// </summary>
        /// <param name="tccStarter">tcc starter</param>
        void RestartTccClient(ITccStarter tccStarter);

        /// <summary>
        /// Avvia una nuova sessione in emulatore per una applicazione di SGD
        /// </summary>
        /// <param name="application">applicazione</param>
        /// <param name="tryResume">prova a ripristinare una sessione esistente per la stessa applicazione</param>
        SgdEmulatorSessionActionResult StartEmulatorSession(SgdApplication application, bool tryResume = false);

        /// <summary>
        /// Ripristina una sessione sospesa
        /// </summary>
        /// <param name="session">sessione</param>
        SgdEmulatorSessionActionResult ResumeEmulatorSession(SgdEmulatorSession session);

        /// <summary>
        /// Ferma una sessione
        /// </summary>
        /// <param name="session">sessione</param>
        void StopEmulatorSession(SgdEmulatorSession session);

        /// <summary>
        /// Ottiene le applicazioni disponibili in SGD per l'utente corrente
        /// </summary>
        /// <returns>collezione delle applicazioni</returns>
        ICollection<IApplicationStatus> GetApplications();

        /// <summary>
        /// Reports whether the session has been transferred; what counts as transferred is decided
        /// by the implementing class.
        /// </summary>
        bool IsSessionTransferred();
    }
}
