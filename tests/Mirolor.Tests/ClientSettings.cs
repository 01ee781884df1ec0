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

    /// <summary>The vendor back-end stand-in: its answers are the files the tests put in its data folder.</summary>
    public static class Vendor
    {
        public static readonly Uri Base = new Uri("http://127.0.0.1:8090/");
        public static readonly Uri Settings = new Uri(Base, "ws/app/settings");
        public const string Data = "/var/lib/mirolor-stubs/vendor";

        /// <summary>Makes the stand-in answer the request of that type and code with the JSON; null removes it.</summary>
        public static void Answer(string type, string code, string json)
        {
            var file = Path.Combine(Directory.CreateDirectory(Path.Combine(Data, type)).FullName, code + ".json");
            if (json == null) File.Delete(file); else File.WriteAllText(file, json);
        }

        /// <summary>Publishes an update package and returns its address.</summary>
        public static Uri Package(string name, byte[] content)
        {
            File.WriteAllBytes(Path.Combine(Data, "packages", name), content);
            return new Uri(Base, "packages/" + name);
        }
    }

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
                ["UpdateServerBaseUrl"] = Vendor.Settings.ToString(),
                ["LogServerBaseUrl"] = new Uri(Vendor.Base, "ws/app/client_log").ToString(),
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
