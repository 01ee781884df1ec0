namespace Mirolor.Utils
{
    /// <summary>
    /// Fornisce cartelle e file temporanei sotto una cartella radice, ripulita dei contenuti scaduti
    /// </summary>
    public interface ITempHelper
    {
        /// <summary>
        /// Restituisce un percorso nuovo, in una cartella temporanea propria, per un file con il nome dato (o un nome casuale)
        /// </summary>
        string GetTempFilePath(string name = null);

        /// <summary>
        /// Crea e restituisce una cartella temporanea nuova, con la sotto-cartella indicata se presente
        /// </summary>
        string GetTempFolder(string sub = null);

        /// <summary>
        /// Restituisce la cartella radice dei temporanei
        /// </summary>
        string GetRootTempPath();
    }

    /// <summary>
    /// Copia di sicurezza dei file prima che vengano sovrascritti o rimossi
    /// </summary>
    public interface IBackupper
    {
        /// <summary>
        /// Copia il file nella cartella dei backup e restituisce il percorso della copia
        /// </summary>
        string BackupFile(string path);
    }
}
