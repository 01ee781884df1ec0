using System;

namespace Mirolor.Client.Config
{
    class SimpleUpdateServerHelper : IUpdateServerHelper
    {
        #region IUpdateServerHelper implementation

        public Uri UpdateUri {
            get;
            private set;
        }

        /// <summary>
        /// Configuration from this uri
        /// </summary>
        public Uri ConfigurationUri {
            get;
            private set;
        }
        #endregion

        /// <summary>
        /// Create helper with base URI, as well, it should comprehend the call with arguments that
        /// varies with <paramref name="clientActivationCode"/>
        /// </summary>
        /// <param name="baseUri"></param>
        /// <param name="clientActivationCode"></param>
        public SimpleUpdateServerHelper(Uri baseUri, string clientActivationCode)
        {
            UpdateUri = MakeUri(baseUri, "versione_mirolor_client", clientActivationCode);
            ConfigurationUri = MakeUri(baseUri, "configurazione_mirolor_client", clientActivationCode);
        }

        private static Uri MakeUri(Uri baseUri, string type, string clientActivationCode)
        {
            // The query string is resolved against baseUri and replaces any query it had. The code
            // is appended without escaping.
            return new Uri(baseUri, "?type=" + type + "&codice=" + clientActivationCode);
        }
    }
}
