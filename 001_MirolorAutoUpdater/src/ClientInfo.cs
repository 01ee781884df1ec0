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
            string machine = activationCode;
            string toMatchRegexString = "[^a-zA-Z0-9].*";

            machine = Regex.Replace(activationCode, toMatchRegexString, "");

            return machine;
        }

        public static ClientInfo buildClientInfoFromActivationCode(string activationCode, Version versioneBase, string clientId = null)
        {
            String machine = getMachineFromActivationCode(activationCode);

            ClientInfo ci = new ClientInfo(machine, machine, versioneBase, clientId);
            return ci;
        }
    }
}
