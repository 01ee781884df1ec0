namespace Mirolor.Sipp.Core
{
    /// <summary>
    /// Risolve un path "generico" in uno specifico per la piattaforma e configurazione locale.
    /// Appena possibile si riesce delegare direttamente al kernel del sipp
    /// </summary>
    public interface ISaveDestinationResolver
    {
        /// <summary>
        /// Risolve una destinazione in un path effettivo del file system corrente
        /// </summary>
        /// <param name="destination">La destinazione da analizzare</param>
        /// <returns>Il path effettivo</returns>
        string ResolvePath(string destination);
    }
}
