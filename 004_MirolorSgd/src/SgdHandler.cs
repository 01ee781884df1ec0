using Mirolor.Common.Core.Client;

namespace Mirolor.Sgd
{
    /// <summary>
    /// Gestisce le applicazioni di tipo SGD. 
    /// </summary>
    /// <since>1.0</since>
    public class SgdHandler : IApplicationHandler
    {
        /// <summary>
        /// Capace di gestire unicamente applicazioni SGD, ovvero tutte le istanze
        /// di <code>SgdApplication</code>.
        /// </summary>
        /// <since>1.0</since>
        public bool CanHandle(IApplication app) => app is SgdApplication;

        /// <summary>
        /// Avvia l'applicazione passatagli tramite il client, se presente.
        /// </summary>
        /// <param name="client">client dell'applicazione</param>
        /// <param name="app">applicazione da avviare</param>
        /// <returns><code>true</code> se l'applicazione è stata avviata con successo, <code>false</code> altrimenti.</returns>
        /// <since>1.0</since>
        public bool Launch(IClientCore client, IApplication app) => client?.StartApplication(app) ?? false;
    }
}
