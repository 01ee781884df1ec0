using Mirolor.Sipp.Api;
using Mirolor.Sipp.Core.Handlers;
using Mirolor.Utils;

namespace Mirolor.Sipp.Core
{
    /// <summary>
    /// Rappresenta un client del protocollo SIPP in grado di comunicare con un server SIPP
    /// </summary>
    public interface ISippClient
    {
        /// <summary>
        /// Avvia il client
        /// </summary>
        void StartClient();

        /// <summary>
        /// Ferma il client
        /// </summary>
        void StopClient();
    }
}
