using System;
using System.Collections.Generic;
using Mirolor.Common.Core.Client;


namespace Mirolor.Sgd
{
    /// <summary>
    /// Descrive le operazioni che è possibile utilizzare per gestire una sessione SGD.
    /// </summary>
    /// <since>0.4</since>
    /// <remarks>
    /// RestartTccClient takes no username, password, client ID or locale, so a restart can only
    /// work with values an earlier StartClient call supplied.
    /// </remarks>
    public interface ISgdClient
    {
        /// <summary>
        /// Uri del server su cui è installato SGD
        /// </summary>
        Uri BaseServerUrl { get; }

        /// <summary>
        /// Recupera le informazioni di base sulle applicazioni disponibili
        /// per l'utente corrente.
        /// </summary>
        /// <since>1.0</since> 
        ICollection<IApplicationStatus> GetApplications();

        /// <summary>
        /// Avvia la sessione utente ed avvia il processo che gestisce il client TCC.
        /// </summary>
        /// <param name="tccStarter">componente che effetua lo start del TCC client</param>
        /// <param name="username">nome utente utente</param>
        /// <param name="password">password utente</param>
        /// <param name="clientId">id del client che ci si vuole collegare</param>
        /// <param name="locale">localizzazione utente</param>
        /// <since>1.0</since> 
        void StartClient(ITccStarter tccStarter, string username, string password, string clientId, string locale = "it");

        /// <summary>
        /// Riavvia il processo del TCC.
        /// </summary>
        /// <param name="tccStarter">riavviatore del TCC</param>
        /// <since>1.0</since>
        void RestartTccClient(ITccStarter tccStarter);

        /// <summary>
        /// Termina il processo del TCC e chiude la sessione utente.
        /// </summary>
        /// <since>1.0</since>
        void StopClient();

        /// <summary>
        /// Avvia una nuova sessione utente su una delle applicazioni disponibili.
        /// </summary>
        /// <param name="application">applicazione di cui desidera avviare una sessione</param>
        /// <param name="tryResume">
        /// Indica se SGD deve tentare di ristabilire una eventuale sessione preesistente, prima di avviarne una nuova.
        /// </param>
        /// <returns>i dati sulla sessione avviata</returns>
        /// <since>1.0</since>
        SgdEmulatorSessionActionResult StartEmulatorSession(SgdApplication application, bool tryResume = false);

        /// <summary>
        /// Ristabilisce una precedente sessione utente.
        /// </summary>
        /// <param name="session">sessione precedentemente iniziata</param>
        /// <returns>i dati sulla sessione ristabilita</returns>
        /// <since>1.0</since>
        SgdEmulatorSessionActionResult ResumeEmulatorSession(SgdEmulatorSession session);

        /// <summary>
        /// Termina una sessione utente.
        /// </summary>
        /// <param name="session">sessione da terminare</param>
        /// <since>1.0</since>
        void StopEmulatorSession(SgdEmulatorSession session);

        /// <summary>
        /// Indica se la sessione corrente di SGD è stata scollegata da un altro client.
        /// </summary>
        /// <returns><code>true</code> se la sessione è stata scollegata da un altro client, <code>false</code> altrimenti</returns>
        /// <since>1.0</since>
        /// <remarks>
        /// What counts as transferred is decided by the implementing class.
        /// </remarks>
        bool IsSessionTransferred();
    }
}
