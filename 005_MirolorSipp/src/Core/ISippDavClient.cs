using System;

namespace Mirolor.Sipp.Core
{
    /// <summary>
    /// Rappresenta un client della risorsa DAV SIPP
    /// </summary>
    public interface ISippDavClient
    {
        /// <summary>
        /// Configura el client con la configurazione specificata
        /// </summary>
        /// <param name="configuration">La configurazione specificata</param>
        void ConfigureClient(ISippDavClientConfiguration configuration);

        /// <summary>
        /// Effettua il caricamento di un file sul server DAV
        /// </summary>
        /// <param name="sourcePath">Il path del file sorgenti</param>
        /// <returns>L'url dove è stato caricato il file</returns>
        string Put(string sourcePath);

        /// <summary>
        /// Effettua il caricamento di un testo sul server DAV
        /// </summary>
        /// <param name="text">Il testo da caricare</param>
        /// <returns>L'url dove è stato caricato il file</returns>
        string PutText(string text);

        /// <summary>
        /// Scarica il file indirizzato dell'url e lo salva nello storage locale
        /// </summary>
        /// <param name="urlSource">L'url di download</param>
        /// <param name="destPath">Il path di destinazione</param>
        void GetAndDelete(string urlSource, string destPath);
    }

    /// <summary>
    /// Configurazione di un DAV client
    /// </summary>
    public interface ISippDavClientConfiguration
    {
        /// <summary>
        /// Il nome utente per l'accesso al server
        /// </summary>
        string Username { get; set; }

        /// <summary>
        /// La password dell'utente
        /// </summary>
        string Password { get; set; }

        /// <summary>
        /// L'url del server
        /// </summary>
        Uri BaseAddress { get; set; }
    }
}
