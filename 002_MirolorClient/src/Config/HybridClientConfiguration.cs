/*
 * Merges two configurations behind one object: a local one loaded from a JSON file, and a remote
 * one built from values in that local file. Most properties read and write only the local side.
 * SgdUrl, SippBrokerUrl, CloudNxServerList, CloudServerType and SippMessageTTL prefer a remote
 * value and fall back to the local one, while ChecksConfiguration prefers the local one. Every
 * setter writes to the local side; SaveConfiguration persists it and then rebuilds both sides. One
 * shared instance is created lazily and handed out by ConfigurationFactory.
 */
using System.Collections.Generic;

namespace Mirolor.Client.Config
{
    class HybridClientConfiguration : IClientConfiguration
    {
        /// <summary>
        /// Both fields are assigned only by ReloadConfiguration, which the constructor runs, so
        /// both are set before any property is read.
        /// </summary>
        private IClientConfiguration localConfig;
        private IClientConfiguration remoteConfig;

        public bool DebugEnabled
        {
            get => localConfig.DebugEnabled;
            set => localConfig.DebugEnabled = value;
        }
        public ICollection<UploadFolder> UploadFolders
        {
            get => localConfig.UploadFolders;
            set => localConfig.UploadFolders = value;
        }

        public string ESignPath
        {
            get => localConfig.ESignPath;
            set => localConfig.ESignPath = value;
        }

        public System.Uri SgdUrl
        {
            // The remote side wins whenever it has a URI. Setting this property changes only the
            // local fallback, so a new value stays invisible while the remote side supplies one.
            get => remoteConfig.SgdUrl ?? localConfig.SgdUrl;
            set => localConfig.SgdUrl = value;
        }

        public string TempRootPath
        {
            get => localConfig.TempRootPath;
            set => localConfig.TempRootPath = value;
        }
        public string ClientId
        {
            get => localConfig.ClientId;
            set => localConfig.ClientId = value;
        }
        public string SisterFolderPath
        {
            get => localConfig.SisterFolderPath;
            set => localConfig.SisterFolderPath = value;
        }
        public string TextToSpeechCommand
        {
            get => localConfig.TextToSpeechCommand;
            set => localConfig.TextToSpeechCommand = value;
        }
        public int TempDirDaysTTL
        {
            get => localConfig.TempDirDaysTTL;
            set => localConfig.TempDirDaysTTL = value;
        }
        public string SippBrokerUrl
        {
            // Same remote-first rule as SgdUrl; assignment reaches only the local value.
            get => remoteConfig.SippBrokerUrl ?? localConfig.SippBrokerUrl;
            set => localConfig.SippBrokerUrl = value;
        }
        public string PhoneCallCommand
        {
            get => localConfig.PhoneCallCommand;
            set => localConfig.PhoneCallCommand = value;
        }
        public string BackupRootPath
        {
            get => localConfig.BackupRootPath;
            set => localConfig.BackupRootPath = value;
        }
        public int BackupDirDaysTTLS
        {
            get => localConfig.BackupDirDaysTTLS;
            set => localConfig.BackupDirDaysTTLS = value;
        }
        public bool AutoDezipOnSave
        {
            get => localConfig.AutoDezipOnSave;
            set => localConfig.AutoDezipOnSave = value;
        }
        public string SgdClientsPath
        {
            get => localConfig.SgdClientsPath;
            set => localConfig.SgdClientsPath = value;
        }

        public IDictionary<string, string> SgdHostVersions
        {
            get => localConfig.SgdHostVersions;
            set => localConfig.SgdHostVersions = value;
        }
        public string SgdCustomClientVersion
        {
            get => localConfig.SgdCustomClientVersion;
            set => localConfig.SgdCustomClientVersion = value;
        }

        public string SgdDefaultClientVersion { get => localConfig.SgdDefaultClientVersion; } // should not save

        public System.Uri PctOtpUrl
        {
            get => localConfig.PctOtpUrl;
            set => localConfig.PctOtpUrl = value;
        }

        public string TeamviewerCommand
        {
            get => localConfig.TeamviewerCommand;
            set => localConfig.TeamviewerCommand = value;
        }

        public ICollection<Printer> Printers
        {
            get => localConfig.Printers;
            set => localConfig.Printers = value;
        }

        public bool SgdAutostartMainApplication
        {
            get => localConfig.SgdAutostartMainApplication;
            set => localConfig.SgdAutostartMainApplication = value;
        }

        public int SgdAutostartMaxRetries
        {
            get => localConfig.SgdAutostartMaxRetries;
            set => localConfig.SgdAutostartMaxRetries = value;
        }

        public System.TimeSpan SgdAutostartRetryDelay
        {
            get => localConfig.SgdAutostartRetryDelay;
            set => localConfig.SgdAutostartRetryDelay = value;
        }

        public string SgdMainApplicationName
        {
            get => localConfig.SgdMainApplicationName;
            set => localConfig.SgdMainApplicationName = value;
        }

        public IUpdateServerHelper UpdateServerHelper { get => localConfig.UpdateServerHelper; }

        public string ClientActivationCode
        {
            get => localConfig.ClientActivationCode;
            // A changed code affects remote values only after SaveConfiguration, because the
            // remote side was built from the code held at the last reload.
            set => localConfig.ClientActivationCode = value;
        }

        public System.TimeSpan SippClientHandshakeTimer
        {
            get => localConfig.SippClientHandshakeTimer;
            set => localConfig.SippClientHandshakeTimer = value;
        }

        public int SippMessageTTL
        {
            // A remote value of zero or below counts as unset: remote 0 with the local default of
            // 15 gives 15, and remote 30 gives 30. Writing always throws NotSupportedException.
            get => remoteConfig.SippMessageTTL > 0 ? remoteConfig.SippMessageTTL : localConfig.SippMessageTTL;
            set => throw new System.NotSupportedException();
        }

        public string LogServerBaseUrl
        {
            get => localConfig.LogServerBaseUrl;
            set => localConfig.LogServerBaseUrl = value;
        }

        public IList<string> CloudNxServerList
        {
            // A null remote list falls back to the local one; an empty remote list is not null, so
            // it is returned as is.
            get => remoteConfig.CloudNxServerList ?? localConfig.CloudNxServerList;
            set => localConfig.CloudNxServerList = value;
        }

        public string CloudServerType
        {
            // IsNoMachineMode reads this merged value, so the remote type decides the mode
            // whenever it is non-null.
            get => remoteConfig.CloudServerType ?? localConfig.CloudServerType;
            set => localConfig.CloudServerType = value;
        }

        public ChecksConfiguration ChecksConfiguration
        {
            // Unlike the remote-first properties, a local checks section overrides the remote one.
            // Each read writes to the console which side was used, and assignment throws
            // NotSupportedException.
            get
            {
                if (localConfig.ChecksConfiguration != null)
                {
                    System.Console.WriteLine("LOCAL");
                    return localConfig.ChecksConfiguration;
                }
                else
                {
                    System.Console.WriteLine("REMOTE");
                    return remoteConfig.ChecksConfiguration;
                }
            }
            set => throw new System.NotSupportedException();
        }


        #region Singleton

        /// <summary>
        /// Lazy in its default mode builds the instance once, even when several threads reach it
        /// for the first time together.
        /// </summary>
        private static readonly System.Lazy<HybridClientConfiguration> lazy
        = new System.Lazy<HybridClientConfiguration>(() => new HybridClientConfiguration());

        public static HybridClientConfiguration Instance { get { return lazy.Value; } }
        /// <summary>
        /// Construction reads or creates the local file and builds the remote side, so the first
        /// access to Instance does file I/O.
        /// </summary>
        private HybridClientConfiguration()
        {
            ReloadConfiguration();
        }

        #endregion



        /// <summary>
        /// Saving first means the reload reads back the values just written, and it then builds a
        /// new remote side from them.
        /// </summary>
        public void SaveConfiguration()
        {
            localConfig.SaveConfiguration();
            ReloadConfiguration();
        }

        private void ReloadConfiguration()
        {
            // LocalJsonHelper.Load creates and saves defaults when the file is missing. The remote
            // side is then built from the local configuration URI, activation code and client id.
            localConfig = LocalJsonHelper.Load();
            remoteConfig = new RemoteClientConfiguration(localConfig.UpdateServerHelper.ConfigurationUri, localConfig.ClientActivationCode, localConfig.ClientId);
        }
    }
}
