using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Serilog;
using Mirolor.AutoUpdater;

namespace Mirolor.Client.Config
{
    /// <summary>
    /// The JSON shape of the remote configuration. Children are keyed by a pattern that
    /// MirolorAutoUpdater matches against the machine or the client id.
    /// </summary>
    internal class RemoteConfiguration
    {
        /// <summary>
        /// Optional, recursive, configuration parent app for config overriding
        /// </summary>
        [JsonProperty("children")]
        public Dictionary<string, RemoteConfiguration> Children { get; internal set; }

        /// <summary>
        /// Configuration entry: where it is applicable define the constant to use in parsing for the field
        /// </summary>
        public IList<RemoteConfigurationEntry> Configurations { get; set; } = new List<RemoteConfigurationEntry>();

        /// <summary>
        /// Optional, per config entry override of application checks configuration
        /// </summary>
        public ChecksConfiguration ChecksConfiguration { get; set; }
    }

    internal class RemoteConfigurationEntry
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class RemoteClientConfigurationHelper
    {
        #region Key configs mapping dictionary
        /// <summary>
        /// Keys are stored upper-case. Parsing and applying both upper-case the incoming key before
        /// the lookup, so matching is case-insensitive. Any key that is not listed here is ignored.
        /// </summary>
        private static readonly Dictionary<string, ConfigBind<RemoteClientConfiguration>> _keyConfigBindMap
            = new Dictionary<string, ConfigBind<RemoteClientConfiguration>>
            {
                { RemoteClientConfiguration.KeySgdUrl, new ConfigBind<RemoteClientConfiguration>(
                    StringParser.ToUri,
                    (rcc, o) => rcc.SgdUrl = (Uri) o
                    ) },
                { RemoteClientConfiguration.KeySippMessageTTL, new ConfigBind<RemoteClientConfiguration>(
                    StringParser.ToInt,
                    (rcc, o) => rcc.SippMessageTTL = (int) o
                    ) },
                { RemoteClientConfiguration.KeySippBrokerUrl,  new ConfigBind<RemoteClientConfiguration>(
                    StringParser.Identity,
                    (rcc, o) => rcc.SippBrokerUrl = (string) o
                    ) },
                { RemoteClientConfiguration.KeyCloudNxServerList,  new ConfigBind<RemoteClientConfiguration>(
                    StringParser.ToList,
                    (rcc, o) => rcc.CloudNxServerList = (IList<string>) o
                    ) },
                { RemoteClientConfiguration.KeyCloudServerType,  new ConfigBind<RemoteClientConfiguration>(
                    StringParser.Identity,
                    (rcc, o) => rcc.CloudServerType = (string) o
                    ) },
            };

        private static class StringParser
        {
            public static object Identity(string s) => s;

            /// <summary>
            /// Parses invariant-culture integers and returns null instead of throwing. For example,
            /// "30" gives 30 and "abc" gives null.
            /// </summary>
            public static object ToInt(string s)
            {
                try { return int.Parse(s, NumberStyles.Integer, NumberFormatInfo.InvariantInfo); } catch (Exception) { return null; }
            }

            /// <summary>
            /// Splits on commas and trims each item. For example "a, b ,c" gives ["a","b","c"].
            /// Empty items are kept, so "a,,b" gives three entries. A null input gives an empty
            /// read-only list.
            /// </summary>
            public static object ToList(string s) => s?.Split(',').Select(s1 => s1?.Trim()).ToList().AsReadOnly() ?? new List<string>().AsReadOnly();

            /// <summary>
            /// Throws on null or relative input. ParseConfigurationsEntry catches that and skips
            /// the key.
            /// </summary>
            public static object ToUri(string s) => new Uri(s);
        }

        // Support class for parsing configurations
        private class ConfigBind<T>
        {
            private readonly Converter<string, object> _converter;

            private readonly Action<T, object> _setter;
            public ConfigBind(Converter<string, object> converter, Action<T, object> setter)
            {
                _converter = converter;
                _setter = setter;
            }

            public object Convert(string rawValue) => _converter?.Invoke(rawValue);

            public void SetTo(T t, object value)
            {
                _setter?.Invoke(t, value);
            }
        }
        #endregion

        private readonly RemoteConfiguration configParent;

        /// <summary>
        /// A failed download or deserialization is only logged. configParent then stays null, and
        /// extraction later returns null.
        /// </summary>
        public RemoteClientConfigurationHelper(Uri configUri)
        {
            try
            {
                using (var wc = new System.Net.WebClient())
                {
                    wc.Encoding = Encoding.UTF8;
                    var json = wc.DownloadString(configUri);
                    configParent = JsonConvert.DeserializeObject<RemoteConfiguration>(json);
                }
            }
            catch (Exception e)
            {
                Log.Error(e, "Errore imprevisto durante il caricamento delle config remote");
            }
        }

        /// <summary>
        /// Extract configuration info relative to <paramref name="machine"/>.
        /// <para>In the remote configuration js standard this translates in using the main application configuration
        /// if no more specific configuration setting has been specified for the target machine</para>
        /// <para>The <paramref name="clientId"/> is used to attempt first a matching if target machine is a virtual machine (nx server)</para>
        /// </summary>
        /// <param name="machine"></param>
        /// <returns></returns>
        internal RemoteConfiguration ExtractConfigInfoForMachine(string machine, string clientId)
        {
            RemoteConfiguration configInfo = null;
            if (configParent != null && configParent.Children != null)
            {
                var updater = new MirolorAutoUpdater();
                if (!string.IsNullOrWhiteSpace(clientId)) {
                    foreach (var childInfo in configParent.Children)
                    {
                        if (updater.childMatchesWithClientId(childInfo.Key, clientId))
                        {
                            configInfo = childInfo.Value;
                            break;
                        }
                    }
                }
                if (configInfo == null && !String.IsNullOrWhiteSpace(machine)) { // If not virtual machine, try the matching based on the physical machine
                    foreach (var childInfo in configParent.Children)
                    {
                        if (updater.childMatches(childInfo.Key, machine, "vnottest"))
                        {
                            configInfo = childInfo.Value;
                            break;
                        }
                    }
                }

            }
            // This line is logged at Error level on every call, even when matching succeeds.
            Log.Error("extractConfigInfoForMachine machine={machine}, configInfo={configInfo}, configParent={configParent}",
                machine, configInfo, configParent);
            if (configInfo == null)
            {
                if (configParent != null)
                {
                    configInfo = configParent; //fallback to application config
                }
                else
                {
                    Log.Error("ERRORE NELLA RICERCA DELLE CONFIG INFO: PARENT INFO NULL - QUALCOSA NON VA");
                }
            }
            // Inheritance happens only when configInfo is non-null, which implies configParent is
            // non-null. When the fallback is the parent itself, it assigns the parent's null to
            // itself.
            if (configInfo != null && configInfo.ChecksConfiguration == null)
            {
                configInfo.ChecksConfiguration = configParent.ChecksConfiguration; // Inherit application-wide checks configuration
            }
            return configInfo;
        }

        /// <summary>
        /// Parse the obtained <paramref name="configurations"/> into converted values by key
        /// </summary>
        /// <param name="configurations"></param>
        /// <returns></returns>
        internal Dictionary<string, object> ParseConfigurations(IList<RemoteConfigurationEntry> configurations)
        {
            var result = new Dictionary<string, object>();
            foreach (var en in configurations)
            {
                ParseConfigurationsEntry(en, result);
            }
            return result;
        }


        private void ParseConfigurationsEntry(RemoteConfigurationEntry en, Dictionary<string, object> result)
        {
            try
            {
                // A null key makes ContainsKey throw ArgumentNullException. The catch below logs
                // it, and the entry is skipped.
                var cleanKey = en.Key?.ToUpperInvariant();
                if (_keyConfigBindMap.ContainsKey(cleanKey))
                {
                    // When a key repeats, the last occurrence wins. A failed conversion leaves any
                    // earlier value in place.
                    var value = _keyConfigBindMap[cleanKey].Convert(en.Value);
                    if (value != null)
                    {
                        result[cleanKey] = value;
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error(e, "Errore durante la valutazione della configurazione remota: {key} -> {value}", en.Key,
                    en.Value);
            }
        }

        /// <summary>
        /// Apply the <paramref name="result"/> configuration values, read from the remote config, to the target <paramref name="rcc"/> configuration object
        /// </summary>
        /// <param name="rcc"></param>
        /// <param name="result"></param>
        internal void ApplyConfigurationsToRemoteClientConfig(RemoteClientConfiguration rcc,
            Dictionary<string, object> result)
        {
            foreach (var kv in result)
            {
                var cleanKey = kv.Key?.ToUpperInvariant();
                if (_keyConfigBindMap.ContainsKey(cleanKey))
                {
                    _keyConfigBindMap[cleanKey].SetTo(rcc, kv.Value);
                }
            }
        }
    }
}
