/*
 * Describes one client access as a flat JSON record. Each property is written under the snake_case
 * key in its JsonProperty attribute, so renaming a property keeps the wire format, while editing
 * an attribute string changes the key the server receives.
 */
using System;
using Newtonsoft.Json;

namespace Mirolor.Client.AccessLog
{
    public class AccessLog
    {
        [JsonProperty("versione_mirolor_client")]
        public string VersioneClient { get; set; }

        [JsonProperty("versione_dotnet")]
        public string VersioneDotNet { get; set; }

        [JsonProperty("nome_vnot_serializzazione")]
        public string VnotSerializzazione { get; set; }

        [JsonProperty("nome_vnot_login")]
        public string VnotLogin { get; set; }

        [JsonProperty("utente_mirolor")]
        public string UtenteMirolor { get; set; }

        [JsonProperty("data_ora_accesso")]
        public DateTime DataOraAccesso { get; set; }

        [JsonProperty("ip_privato")]
        public string IpPrivato { get; set; }

        [JsonProperty("nome_utente_pc")]
        public string NomeUtentePc { get; set; }

        [JsonProperty("hostname_pc")]
        public string HostnamePc { get; set; }

        [JsonProperty("modello_cpu")]
        public string ModelloCpu { get; set; }

        [JsonProperty("versione_os")]
        public string VersioneOs { get; set; }

        /// <summary>
        /// Megabytes, obtained by integer-dividing the reported visible memory size by 1024, so
        /// 8388608 becomes 8192.
        /// </summary>
        [JsonProperty("ram")]
        public int Ram { get; set; }

        [JsonProperty("risoluzione_schermo")]
        public string RisoluzioneSchermo { get; set; }

        /// <summary>
        /// Holds the lowercase text "true" or "false", not a JSON boolean.
        /// </summary>
        [JsonProperty("presenza_copia_locale")]
        public string PresenzaCopiaLocale { get; set; }
    }
}
