/*
 * Holds the client settings that come from a remote JSON configuration: SGD URL, SIPP broker URL,
 * SIPP message TTL, cloud NX server list, cloud server type and the checks configuration. The
 * constructor downloads the configuration and picks the block for this client id or machine
 * through RemoteClientConfigurationHelper. It then parses that block's key/value entries, pushes
 * them into this object's setters and takes the block's checks configuration. Settings not
 * supplied remotely keep their defaults: null, or -1 for the TTL. Every other IClientConfiguration
 * member throws InvalidOperationException, so callers may read only these values from it.
 */
using System;
using System.Collections.Generic;
using Mirolor.AutoUpdater;
using Serilog;
using Newtonsoft.Json;

namespace Mirolor.Client.Config
{
    class RemoteClientConfiguration : IClientConfiguration
    {
        #region config keys
        public const string KeySgdUrl               = "SGDURL";
        public const string KeySippBrokerUrl        = "SIPPBROKERURL";
        public const string KeySippMessageTTL       = "SIPPMESSAGETTL";
        public const string KeyCloudNxServerList    = "CLOUDNXSERVERLIST";
        public const string KeyCloudServerType      = "CLOUDSERVERTYPE";
                            
        /// <summary>
        /// -1 marks a TTL the remote configuration did not provide; an entry that does not parse as
        /// an integer is dropped by the helper and leaves -1.
        /// </summary>
        private int sippMessageTTL = -1;
        #endregion

        private Uri sgdUrl;
        private string sippBrokerUrl;
        private ChecksConfiguration checksConfiguration;

        #region IClientConfiguration impl

        /// <summary>
        /// Members outside the remote key set throw on both get and set, so a mistaken read fails
        /// loudly instead of returning a default.
        /// </summary>
        public bool DebugEnabled {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public ICollection<UploadFolder> UploadFolders {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public string ESignPath {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        /// <summary>
        /// Set through the SGDURL binding. A value that is not an absolute URI makes new Uri throw
        /// inside the helper, which logs the error and leaves this null.
        /// </summary>
        public Uri SgdUrl {
            get => sgdUrl;
            set => sgdUrl = value;
        }

        public string TempRootPath {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public string ClientId {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public string SisterFolderPath {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public string TextToSpeechCommand {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public int TempDirDaysTTL {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public string SippBrokerUrl {
            get => sippBrokerUrl;
            set => sippBrokerUrl = value;
        }

        public string PhoneCallCommand {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public string BackupRootPath {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public int BackupDirDaysTTLS {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public bool AutoDezipOnSave {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public string SgdClientsPath {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public IDictionary<string, string> SgdHostVersions {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public string SgdCustomClientVersion {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public string SgdDefaultClientVersion {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public Uri PctOtpUrl {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public string TeamviewerCommand {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public ICollection<Printer> Printers {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public bool SgdAutostartMainApplication {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public int SgdAutostartMaxRetries {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public TimeSpan SgdAutostartRetryDelay {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public string SgdMainApplicationName {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public IUpdateServerHelper UpdateServerHelper {
            get => throw new InvalidOperationException();
        }

        public string ClientActivationCode {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public TimeSpan SippClientHandshakeTimer {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public int SippMessageTTL {
            get => sippMessageTTL;
            set => sippMessageTTL = value;
        }

        public string LogServerBaseUrl {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        /// <summary>
        /// Readable but not settable through the interface; the constructor fills the backing field
        /// directly.
        /// </summary>
        public ChecksConfiguration ChecksConfiguration {
            get => checksConfiguration;
            set => throw new InvalidOperationException();
        }

        /// <summary>
        /// Filled by splitting a comma-separated value and trimming each item, so "a, b" becomes
        /// the two entries a and b in a read-only list.
        /// </summary>
        public IList<string> CloudNxServerList { get; set; }
        public string CloudServerType { get; set; }
        #endregion

        public RemoteClientConfiguration(Uri configUri, string machine, string clientId) {
            try
            {
                var configHelper = new RemoteClientConfigurationHelper(configUri);
                // The client id is matched against child keys first, then the machine name; with
                // no match the top-level block is used.
                var configInfoForMachine = configHelper.ExtractConfigInfoForMachine(machine, clientId);
                // Parsing drops unknown keys and values that fail to convert, then each surviving
                // value goes to its setter. Key case does not matter, because both steps
                // upper-case keys.
                configHelper.ApplyConfigurationsToRemoteClientConfig(this, configHelper.ParseConfigurations(configInfoForMachine.Configurations));
                // A matched child without its own checks configuration has already inherited the
                // top-level one inside the helper.
                checksConfiguration = configInfoForMachine.ChecksConfiguration;
            }
            catch (Exception e)
            {
                // A failed download leaves the helper with no parsed configuration, so the lookup
                // returns null and the exception that follows lands here, leaving all defaults in
                // place.
                Log.Error(e, "Errore imprevisto durante il caricamento delle config remote");
            }
        }

        public void SaveConfiguration()
        {
            throw new InvalidOperationException("Cannot save a remote configuration");
        }

        /// <summary>
        /// Picks the child of configInfoParent whose key matches the machine name, otherwise the
        /// parent itself. It uses no client id and reads no instance state.
        /// </summary>
        public RemoteConfiguration ExtractConfigInfoForMachine(RemoteConfiguration configInfoParent, string machine)
        {
            RemoteConfiguration configInfo = null;
            // A blank machine name or missing children skips matching and falls back to the parent
            // below.
            if (!string.IsNullOrWhiteSpace(machine) && configInfoParent != null && configInfoParent.Children != null)
            {
                var updater = new MirolorAutoUpdater();
                foreach (var childInfo in configInfoParent.Children)
                {
                    // The first matching child in dictionary enumeration order wins, so
                    // overlapping keys resolve by that order.
                    if (updater.childMatches(childInfo.Key, machine, "vnottest"))
                    {
                        configInfo = childInfo.Value;
                        break;
                    }
                }
            }
            // With a null parent there is nothing to return, so null comes back after logging.
            if (configInfo == null)
            {
                if (configInfoParent != null)
                {
                    configInfo = configInfoParent;
                }
                else
                {
                    Log.Error("ERRORE NELLA RICERCA DELLE CONFIG INFO: PARENT INFO NULL - QUALCOSA NON VA");
                }
            }
            else if (configInfo.ChecksConfiguration == null)
            {
                // This writes into the child object held in the parent's Children, so the
                // inherited value persists for later lookups on the same parent.
                configInfo.ChecksConfiguration = configInfoParent.ChecksConfiguration;
            }
            return configInfo;
        }
    }
}
