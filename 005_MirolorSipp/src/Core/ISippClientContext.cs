using Mirolor.Sipp.Api;
using Mirolor.Utils;

namespace Mirolor.Sipp.Core
{
    /// <summary>
    /// Contesto di un client SIPP
    /// </summary>
    public interface ISippClientContext
    {
        /// <summary>
        /// Ottiene il client Dav in uso
        /// </summary>
        /// <returns>Il client</returns>
        ISippDavClient GetDavClient();

        /// <summary>
        /// Ottiene l'helper delle risorse temporanee
        /// </summary>
        ITempHelper GetTempHelper();

        /// <summary>
        /// Invia un messaggio SIPP di risposta
        /// </summary>
        /// <param name="toSend">Il messaggio da inviare</param>
        void SendMessage(SippMessage toSend);

        /// <summary>
        /// Invia un messaggio SIPP senza il wrapping diretto
        /// </summary>
        /// <param name="toSend">Il payload da inviare</param>
        void SendPayload(ISippPayload toSend);

        /// <summary>
        /// Definisce il nome della postazione in uso
        /// </summary>
        void setVnotName(string vnotName);

        /// <summary>
        /// Ottiene il nome della postazione in uso
        /// </summary>
        /// <returns>Il nome</returns>
        string getVnotName();

        /// <summary>
        /// Local working directories, exposed to handlers through the context.
        /// </summary>
        string getMirolorTestiDir();
        string getMirolorInfoDir();
        string getMirolorBackupDir();
        /// <summary>
        /// Computes a checksum for the file at filename, for comparison with the checksums carried
        /// by checkout and checkin payloads.
        /// </summary>
        string CalculateChecksum(string filename);
    }
}
