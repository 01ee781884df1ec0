/*
 * Holds the settings kept in a JSON file in the folder given by FileUtils.GetAssembliesPath, and
 * reads and writes that file through Newtonsoft.Json. Several paths and commands pair a serialized
 * custom value with an ignored property that falls back to a computed default while the custom
 * value is null, so only overrides are stored. LocalJsonHelper.Load deserializes an existing file.
 * On first run it instead fills defaults with InitConfiguration, migrates legacy settings and
 * saves the result. SaveConfiguration writes the current state back.
 */
using Newtonsoft.Json;
using Serilog;
using Mirolor.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace Mirolor.Client.Config
{
    class LocalJsonClientConfiguration : IClientConfiguration
    {

        public bool DebugEnabled { get; set; }

        /// <summary>
        /// from local configuration
        /// </summary>
        public ICollection<UploadFolder> UploadFolders { get; set; } = new HashSet<UploadFolder>();

        /// <summary>
        /// from local configuration
        /// </summary>
        public string ESignPath { get; set; }

        /// <summary>
        /// from rest-server
        /// </summary>
        public System.Uri SgdUrl { get; set; }

        /// <summary>
        /// from local configuration
        /// </summary>
        public string TempRootCustomPath;

        /// <summary>
        /// Ignored by JSON so that only TempRootCustomPath is stored. While that field is null, the
        /// getter returns a MirolorClient folder under the system temp path. Assigning a value
        /// stores it as the custom path, so it is saved from then on.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string TempRootPath
        {
            get => this.TempRootCustomPath ?? GetDefaultTempRootPath();
            set => this.TempRootCustomPath = value;
        }

        /// <summary>
        /// from local configuration
        /// </summary>
        public string ClientId { get; set; }
        
        /// <summary>
        /// from local configuration
        /// </summary>
        public string SisterFolderCustomPath { get; set; }

        /// <summary>
        /// Same custom-or-default pattern; the default is a folder on the current user's desktop.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public String SisterFolderPath
        {
            get => this.SisterFolderCustomPath ?? GetDefaultSisterFolderPath();
            set => this.SisterFolderCustomPath = value;
        }

        /// <summary>
        /// from local configuration
        /// </summary>
        public string TextToSpeechCommand { get; set; }

        /// <summary>
        /// This property has no initializer, so a file that lacks the key loads it as 0;
        /// InitConfiguration sets 15 for new files.
        /// </summary>
        public int TempDirDaysTTL { get; set; }

        /// <summary>
        /// from rest-server
        /// </summary>
        public int SippMessageTTL { get; set; } = 15;

        /// <summary>
        /// from local configuration
        /// </summary>
        public string SippBrokerUrl { get; set; }
        /// <summary>
        /// from local configuration
        /// </summary>
        public string PhoneCallCommand { get; set; }
        /// <summary>
        /// from local configuration
        /// </summary>
        public string BackupRootCustomPath { get; set; }
        /// <summary>
        /// Same custom-or-default pattern; the default is a backups folder under the assemblies
        /// path.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string BackupRootPath
        {
            get => this.BackupRootCustomPath ?? GetDefaultBackupRootPath();
            set => this.BackupRootCustomPath = value;
        }

        public int BackupDirDaysTTLS { get; set; }

        /// <summary>
        /// from local configuration
        /// </summary>
        public bool AutoDezipOnSave { get; set; }

        /// <summary>
        /// from local configuration
        /// </summary>
        public string SgdClientsCustomPath { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public string SgdClientsPath
        {
            get => this.SgdClientsCustomPath ?? GetDefaultSgdClientsPath();
            set => this.SgdClientsCustomPath = value;
        }

        /// <summary>
        /// Each read returns a new empty dictionary, so entries a caller adds are not kept.
        /// Assignment throws NotSupportedException, which also reaches callers of the hybrid
        /// setter.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public IDictionary<string, string> SgdHostVersions { get => new Dictionary<string, string>(); set => throw new System.NotSupportedException(); }

        public string SgdCustomClientVersion { get; set; }
        /// <summary>
        /// A fixed value that JSON ignores, so no file can change it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string SgdDefaultClientVersion => "5.60.567";

        /// <summary>
        /// from local configuration
        /// </summary>
        public System.Uri PctOtpUrl { get; set; }

        /// <summary>
        /// from local configuration
        /// </summary>
        public string TeamviewerCustomCommand { get; set; }

        /// <summary>
        /// Same custom-or-default pattern; the default is an executable under a utils folder next
        /// to the assemblies.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string TeamviewerCommand {
            get => this.TeamviewerCustomCommand ?? GetDefaultTeamviewerCommand();
            set => this.TeamviewerCustomCommand = value;
        }

        public ICollection<Printer> PrintersConfig { get; set; }

        /// <summary>
        /// Reading never returns PrintersConfig directly: GetPrinters passes it, or an empty set
        /// when it is null, to PrintersHelper. Assigning stores into PrintersConfig, which is the
        /// serialized form.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ICollection<Printer> Printers
        {
            get => GetPrinters();
            set => this.PrintersConfig = value;
        }

        /// <summary>
        /// from local configuration
        /// </summary>
        public bool SgdAutostartMainApplication { get; set; }

        /// <summary>
        /// Max retries count for SGD startup 
        /// </summary>
        public int SgdAutostartMaxRetries { get; set; }

        /// <summary>
        /// Time to wait before retrying SGD startup
        /// </summary>
        public TimeSpan SgdAutostartRetryDelay { get; set; }

        /// <summary>
        /// from local configuration
        /// </summary>
        public string SgdMainApplicationName { get; set; }

        /// <summary>
        /// from local configuration
        /// </summary>
        public string ClientActivationCode { get; set; }

        /// <summary>
        /// from local configuration
        /// </summary>
        public System.Uri UpdateServerBaseUrl { get; set; }

        /// <summary>
        /// Built afresh on every read from the current base URL and activation code, so a changed
        /// code shows up on the next read.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public IUpdateServerHelper UpdateServerHelper
        {
            get => new SimpleUpdateServerHelper(UpdateServerBaseUrl, ClientActivationCode);
        }

        public TimeSpan SippClientHandshakeTimer { get; set; }

        public ChecksConfiguration ChecksConfiguration { get; set; }

        public IList<string> CloudNxServerList { get; set; }

        public string CloudServerType { get; set; }

        /// <summary>
        /// from local configuration
        /// </summary>
        public string LogServerBaseUrl { get; set; } = "https://www.vendor.example/ws/app/client_log";

        /// <summary>
        /// Called only for a new file. Defaults come first and the migrator runs last, so printers
        /// and upload folders found in a legacy configuration replace the defaults set above. A new
        /// GUID becomes the client id.
        /// </summary>
        internal void InitConfiguration()
        {
            DebugEnabled = false;
            AutoDezipOnSave = true;
            ClientActivationCode = null;
            UpdateServerBaseUrl = new System.Uri("https://www.vendor.example/ws/app/settings");
            TempDirDaysTTL = 15;
            BackupDirDaysTTLS = 15;
            UploadFolders = UploadFolder.GetDefaultFolders();
            // Stores the helper's result in PrintersConfig, since the Printers setter writes
            // there.
            Printers = GetPrinters();
            PctOtpUrl = new System.Uri("https://pct.notariato.it/cas-server/login?service=https://pct.notariato.it/otcredential/password");
            SgdUrl = new System.Uri("http://sgd.example");
            SgdAutostartMainApplication = true;
            SgdAutostartMaxRetries = 5;
            SgdAutostartRetryDelay = TimeSpan.FromSeconds(5);
            SgdMainApplicationName = "Mirolor Studio HD";
            SippBrokerUrl = "failover:(ssl://mq03.broker.example:61616,ssl://mq04.broker.example:61616)";
            SippClientHandshakeTimer = TimeSpan.FromSeconds(5);
            ClientId = Guid.NewGuid().ToString();
            CloudServerType = "sgd";
            // A read-only wrapper, so adding to this list throws NotSupportedException until the
            // list is replaced by assignment or by loading from the file.
            CloudNxServerList = new List<string>().AsReadOnly();

            OldClientMigrator.Migrate(this);
        }

        private static String GetDefaultTempRootPath()
        {
            return Path.Combine(Path.GetTempPath(), "MirolorClient");
        }

        private static String GetDefaultBackupRootPath()
        {
            return Path.Combine(FileUtils.GetAssembliesPath(), "backups");
        }

        private static String GetDefaultTeamviewerCommand()
        {
            return Path.Combine(FileUtils.GetAssembliesPath(), "utils", "teamviewer.exe");
        }

        private static String GetDefaultSgdClientsPath()
        {
            return Path.Combine(FileUtils.GetAssembliesPath(), "sgd");
        }

        private static String GetDefaultSisterFolderPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "unico_da_inviare");
        }

        /// <summary>
        /// Works on PrintersConfig, so the printers assigned through the Printers setter are what
        /// the helper receives.
        /// </summary>
        private ICollection<Printer> GetPrinters()
        {
            ICollection<Printer> printers = this.PrintersConfig ?? new HashSet<Printer>();

            PrintersHelper helper = new PrintersHelper();
            return helper.GetPrinters(printers);
        }

        public void SaveConfiguration()
        {
            LocalJsonHelper.Save(this);
        }
    }

    static class LocalJsonHelper
    {
        /// <summary>
        /// The existing-file branch skips InitConfiguration and migration. Keys missing from the
        /// file keep the property initializers, for example SippMessageTTL at 15, or else the
        /// type's default.
        /// </summary>
        public static LocalJsonClientConfiguration Load()
        {
            string jsonPath = GetJsonPath();

            LocalJsonClientConfiguration config;
            if (File.Exists(jsonPath))
            {
                Log.Debug("Carico file di configurazione: {path}", jsonPath);
                config = Newtonsoft.Json.JsonConvert.DeserializeObject<LocalJsonClientConfiguration>(File.ReadAllText(jsonPath));
            }
            else
            {
                Log.Debug("Inizializzo file di configurazione: {path}", jsonPath);
                config = new LocalJsonClientConfiguration();
                config.InitConfiguration();
                // Saving right after initialization sends the next start down the existing-file
                // branch, so defaults and migration happen only once per file.
                Save(config);
            }
            return config;
        }

        public static void Save(LocalJsonClientConfiguration toSave)
        {
            string jsonPath = GetJsonPath();
            // Overwrites the whole file with indented JSON of every serialized member, including
            // the custom-path fields but not the ignored computed properties.
            File.WriteAllText(jsonPath, Newtonsoft.Json.JsonConvert.SerializeObject(toSave, Formatting.Indented));
        }

        private static string GetJsonPath()
        {
            return Path.Combine(FileUtils.GetAssembliesPath(), "sinfonclient.conf");
        }
    }
}
