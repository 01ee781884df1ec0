using System.Diagnostics;

namespace Mirolor.Sgd
{
    /// <summary>
    /// Uno starter del TCC che ne lancia il processo di esecuzione.
    /// </summary>
    /// <since>1.0</since>
    public interface ITccStarter
    {
        /// <summary>
        /// Avvia il TCC client con le informazioni di avvio inizializzate.
        /// </summary>
        /// <param name="tccStartInfo">informazioni di start del TCC client</param>
        /// <returns>il processo del TCC client avviato</returns>
        /// <remarks>
        /// Returns the started process so the caller can keep hold of it.
        /// </remarks>
        Process StartTcc(TccStartInfo tccStartInfo);
    }
}
