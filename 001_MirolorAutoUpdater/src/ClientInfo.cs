/*
 * Holds the identity a client presents when update entries are resolved: machine, display name,
 * installed base version and optional client id, each serialized under its JSON name. The static
 * helpers build one from an activation code, using its leading alphanumeric part as both machine
 * and name.
 */
using Newtonsoft.Json;
using System;
using System.Text.RegularExpressions;

namespace Mirolor.AutoUpdater
{
    public class ClientInfo
    {
        [JsonProperty("machine")]
        public String Machine { get; internal set; }


        [JsonProperty("name")]
        public String Name { get; internal set; }


        [JsonProperty("baseVersion")]
        public Version BaseVersion { get; internal set; }


        [JsonProperty("clientId")]
        public String ClientId { get; internal set; }

        public ClientInfo(string machine, string ?name = null, Version ?baseVersion = null, String ?clientId = null)
        {
            this.Machine = machine;
            this.Name = name;
            this.BaseVersion = baseVersion;
            this.ClientId = clientId;
        }

        public static string getMachineFromActivationCode(string activationCode)
        {
            // Removes everything from the first non-alphanumeric character on, so "AB12-X9" gives
            // "AB12".
            return Regex.Replace(activationCode, "[^a-zA-Z0-9].*", "");
        }

        public static ClientInfo buildClientInfoFromActivationCode(string activationCode, Version versioneBase, string clientId = null)
        {
            String machine = getMachineFromActivationCode(activationCode);

            return new ClientInfo(machine, machine, versioneBase, clientId);
        }
    }
}
