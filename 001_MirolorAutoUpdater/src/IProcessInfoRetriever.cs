using System;

namespace Mirolor.AutoUpdater
{
    /// <summary>
    /// Recupera informazioni sul processo principale
    /// </summary>
    public interface IProcessInfoRetriever
    {
        /// <summary>
        /// Restituisce la cartella dell'eseguibile corrente
        /// </summary>
        String GetProcessDirectory();

        /// <summary>
        /// Restituisce il percorso dell'eseguibile corrente
        /// </summary>
        String GetProcessExecutable();
    }
}
