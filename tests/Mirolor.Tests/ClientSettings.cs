using System;
using System.IO;
using Mirolor.Client.Config;
using Mirolor.Utils;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Mirolor.Tests
{
    /// <summary>Tests that share the client's one configuration run one at a time.</summary>
    [CollectionDefinition("client")]
    public class ClientCollection { }

    /// <summary>
    /// The settings file next to the assemblies, written before the client first reads it, pointing
    /// at this machine's servers and stand-ins.
    /// </summary>
    public static class ClientSettings
    {
        public static readonly string Root = Wait.NewFolder();
        public static readonly string StubsBin = Path.GetFullPath(Path.Combine(FileUtils.GetAssembliesPath(), "../../../../../stubs/bin"));

        static ClientSettings()
        {
            var settings = new JObject
            {
                ["SgdUrl"] = Services.Sgd.ToString(),
                ["UpdateServerBaseUrl"] = "http://127.0.0.1:9/ws/app/settings",
                ["LogServerBaseUrl"] = "http://127.0.0.1:9/ws/app/client_log",
                ["ClientActivationCode"] = "STUD01.TEST",
                ["ClientId"] = "cli-test",
                ["SippBrokerUrl"] = Services.Broker,
                ["SippClientHandshakeTimer"] = "00:00:01",
                ["SippMessageTTL"] = 15,
                ["TempRootCustomPath"] = Path.Combine(Root, "temp"),
                ["BackupRootCustomPath"] = Path.Combine(Root, "backup"),
                ["SgdClientsCustomPath"] = Path.Combine(Root, "sgd"),
                ["TempDirDaysTTL"] = 15,
                ["BackupDirDaysTTLS"] = 15,
                ["UploadFolders"] = new JArray(),
                ["PrintersConfig"] = new JArray(),
                ["SgdAutostartMainApplication"] = true,
                ["SgdAutostartMaxRetries"] = 2,
                ["SgdAutostartRetryDelay"] = "00:00:01",
                ["SgdMainApplicationName"] = "Mirolor Studio HD",
                ["CloudServerType"] = "sgd",
            };
            File.WriteAllText(Path.Combine(FileUtils.GetAssembliesPath(), "sinfonclient.conf"), settings.ToString());
            var client = Directory.CreateDirectory(Path.Combine(Root, "sgd", "5.60.567")).FullName;
            File.Copy(Path.Combine(StubsBin, "tcc.exe"), Path.Combine(client, "tcc.exe"));
            TccFolder = client;
        }

        /// <summary>Where the SGD client stand-in that the client starts records its arguments.</summary>
        public static readonly string TccFolder;

        public static IClientConfiguration Current => ConfigurationFactory.GetClientConfiguration();

        /// <summary>Changes the settings, saves them and reloads them as the settings window does.</summary>
        public static IClientConfiguration Edit(Action<IClientConfiguration> edit)
        {
            edit(Current);
            Current.SaveConfiguration();
            return Current;
        }
    }
}
