using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Mirolor.AutoUpdater
{
    /// <summary>
    /// Informazioni di versione 
    /// </summary>
    public class UpdateInfo
    {

        /// <summary>
        /// Restituisce la versione di aggiornamento
        /// </summary>
        [JsonProperty("version")]
        public Version Version { get; internal set; }

        /// <summary>
        /// Restituisce l'URL dell'aggiornamento
        /// </summary>
        [JsonProperty("updateUrl")]
        public Uri UpdateUrl { get; internal set; }

        /// <summary>
        /// Restituisce il checksum di validazione del pacchetto (in formato esadecimale)
        /// </summary>
        [JsonProperty("sha256")]
        public String Sha256 { get; internal set; }

        /// <summary>
        /// Restituisce la base Version installata su un client affinchè l'aggiornamento sia valido
        /// </summary>
        [JsonProperty("baseVersion")]
        public String BaseVersion { get; internal set; }

        /// <summary>
        /// Restituisce i figli
        /// </summary>
        [JsonProperty("children")]
        public Dictionary<string, UpdateInfo> ?Children { get; internal set; }
        /// <summary>
        /// The JsonProperty attributes let Newtonsoft set the internal setters. Children keys are
        /// either "clientId:" lists or comma-separated machine patterns, and each child is a full
        /// entry. BaseVersion stays a string so it can be compared as text and parsed later.
        /// </summary>
        public String toJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
