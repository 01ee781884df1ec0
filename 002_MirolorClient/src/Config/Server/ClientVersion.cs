/*
 * Two serializable data holders for server-side version information. Neither has a parameterless
 * constructor, so each is filled at creation through a constructor taking every value, though the
 * setters stay public.
 */
namespace Mirolor.Client.Config.Server
{
    [System.Serializable]
    public class ClientVersion
    {
        public string Client { get; set; }
        public string Machine { get; set; }
        public string Version { get; set; }

        
        /// <summary>
        /// Costruttore
        /// </summary>
        public ClientVersion(string client, string machine, string version)
        {
            Client = client;
            Machine = machine;
            Version = version;
        }
    }

    [System.Serializable]
    public class RiepilogoVersione
    {
        public string Versione { get; set; }
        public int Numero { get; set; }
        
        /// <summary>
        /// Costruttore
        /// </summary>
        public RiepilogoVersione(string versione, int numero )
        {
            Versione = versione;
            Numero = numero;
        }
    }
}
