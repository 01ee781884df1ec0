using System;

namespace Mirolor.AutoUpdater
{
    /// <summary>
    /// Gestisce l'aggiornamento automatico
    /// </summary>
    public interface IAutoUpdater
    {
        /// <summary>
        /// Controlla e avvia un aggiornamento
        /// </summary>
        /// <param name="updateUrl">L'indirizzo web da cui leggere la versione di aggiornamento</param>
        /// <param name="currentVersion">La versione corrente del software</param>
        /// <param name="programName">Il nome del programma da aggiornare, utilizzato dall'updater per identificare i processi da terminare</param>
        /// <exception cref="ArgumentNullException" if="currentVersion == null || updateUrl == null || exit == null"></exception>
        void Start(Uri updateUrl, Version currentVersion, String programName, ExitCallback exit, String ?machine = null, String ?clientId = null);
    }

    /// <summary>
    /// delegate di conferma dell'aggiornamento
    /// </summary>
    public delegate bool AskUserConfirm(UpdateInfo info);

    /// <summary>
    /// delegate di uscita dal processo per l'aggiornamento
    /// </summary>
    public delegate void ExitCallback();

}
