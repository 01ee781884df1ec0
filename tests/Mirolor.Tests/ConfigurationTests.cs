using System;
using System.IO;
using System.Linq;
using System.Net;
using Mirolor.Client.Config;
using Mirolor.Utils;
using Xunit;

namespace Mirolor.Tests
{
    [Collection("client")]
    public class ConfigurationTests
    {
        private const string RemoteType = "configurazione_mirolor_client";
        private static string SettingsFile => Path.Combine(FileUtils.GetAssembliesPath(), "sinfonclient.conf");

        [Fact]
        public void RemoteValuesOverrideTheLocalOnesForTheClientIdChildAndLocalOnesStayOtherwise()
        {
            var local = ClientSettings.Current;
            var code = local.ClientActivationCode;
            var localBroker = local.SippBrokerUrl;
            // Top-level entries apply to every client, and each child is keyed by a comma list of
            // selectors. With ClientId cli-test, the clientId child is expected to win; with the
            // activation code STUD01.TEST, the STUD01 child applies once that child no longer
            // matches. Keys match regardless of case, as SGDURL and sgdUrl show.
            Vendor.Answer(RemoteType, code, @"{
  ""configurations"": [ { ""key"": ""SGDURL"", ""value"": ""https://sgd-generale.example/"" } ],
  ""children"": {
    ""clientId:altro, cli-test"": { ""configurations"": [
      { ""key"": ""sgdUrl"", ""value"": ""https://sgd-cliente.example/"" },
      { ""key"": ""SIPPMESSAGETTL"", ""value"": ""45"" },
      { ""key"": ""CLOUDSERVERTYPE"", ""value"": ""nx"" },
      { ""key"": ""CLOUDNXSERVERLIST"", ""value"": ""nx1.example, nx2.example"" } ],
      ""checksConfiguration"": { ""activationCodeCheck"": { ""message"": ""Codice errato"" } } },
    ""STUD01"": { ""configurations"": [ { ""key"": ""SIPPMESSAGETTL"", ""value"": ""quindici"" }, { ""key"": ""SGDURL"", ""value"": ""https://sgd-macchina.example/"" } ] }
  }
}");
            try
            {
                // Saving and reloading is what triggers the merge; the local edit also checks that
                // local values still reach the file.
                var merged = ClientSettings.Edit(c => c.PhoneCallCommand = "telefono");
                Assert.Equal(new Uri("https://sgd-cliente.example/"), merged.SgdUrl);
                Assert.Equal(45, merged.SippMessageTTL);
                Assert.True(merged.IsNoMachineMode());
                Assert.Equal(new[] { "nx1.example", "nx2.example" }, merged.CloudNxServerList);
                Assert.Equal("Codice errato", merged.ChecksConfiguration.ActivationCodeCheck.Message);
                // The broker URL appears in no remote list, so the local value stays.
                Assert.Equal(localBroker, merged.SippBrokerUrl);
                Assert.Contains("\"PhoneCallCommand\": \"telefono\"", File.ReadAllText(SettingsFile));

                // cli-altro-pc matches neither selector of the first child, so the STUD01 child
                // applies. Its URL overrides the general one, and its TTL "quindici" is not a
                // number, so the local 15 stays.
                var byMachine = ClientSettings.Edit(c => c.ClientId = "cli-altro-pc");
                Assert.Equal(new Uri("https://sgd-macchina.example/"), byMachine.SgdUrl);
                Assert.Equal(15, byMachine.SippMessageTTL);
            }
            finally
            {
                // With the answer removed, the reload below finds no remote values, so the local
                // SGD URL and server type return.
                Vendor.Answer(RemoteType, code, null);
                ClientSettings.Edit(c => c.ClientId = "cli-test");
            }
            Assert.Equal(Services.Sgd, ClientSettings.Current.SgdUrl);
            Assert.False(ClientSettings.Current.IsNoMachineMode());
        }

        [Fact]
        public void FirstStartCreatesTheSettingsWithDefaultsAndMigratesTheOldClientFolders()
        {
            var saved = File.ReadAllText(SettingsFile);
            var home = Wait.NewFolder();
            Directory.CreateDirectory(Path.Combine(home, "Mirolor"));
            // Of the two monitored folders, only the one with a known type is expected to migrate;
            // it maps to VisuraGenerica and gains a trailing slash.
            File.WriteAllText(Path.Combine(home, "Mirolor", "wsdav.conf"),
                "{ \"printers\": [], \"monitoredFolders\": [ { \"directory\": \"/srv/visure\", \"type\": \"VISURA_CATASTALE\" }, { \"directory\": \"/srv/x\", \"type\": \"SCONOSCIUTO\" } ] }");
            // the Windows variables the first start reads
            Environment.SetEnvironmentVariable("HOMEPATH", home);
            // Points the home folder at the temporary one so the first start finds the old Mirolor
            // folder there.
            Environment.SetEnvironmentVariable("userprofile", home);
            try
            {
                // Without the file, Load takes the first-start path.
                File.Delete(SettingsFile);
                var created = LocalJsonHelper.Load();
                Assert.True(File.Exists(SettingsFile));
                Assert.Null(created.ClientActivationCode);
                Assert.Equal(15, created.TempDirDaysTTL);
                Assert.Equal("sgd", created.CloudServerType);
                Assert.False(string.IsNullOrEmpty(created.ClientId));
                var folder = created.UploadFolders.Single();
                Assert.Equal("/srv/visure/", folder.FolderPath);
                Assert.Equal(FileType.VisuraGenerica, folder.Type);
                // A second Load reads the saved file, so the generated ClientId stays the same and
                // is not generated again.
                Assert.Equal(created.ClientId, LocalJsonHelper.Load().ClientId);
            }
            finally
            {
                Environment.SetEnvironmentVariable("HOMEPATH", null);
                Environment.SetEnvironmentVariable("userprofile", null);
                File.WriteAllText(SettingsFile, saved);
                // An empty edit reloads the restored file into the shared configuration.
                ClientSettings.Edit(c => { });
            }
        }

        [Fact]
        public void ActivationAcceptsACodeTheServerKnowsAndRefusesOneItDoesNot()
        {
            var known = "STUD07.ATT" + Guid.NewGuid().ToString("N").Substring(0, 4);
            Vendor.Answer("versione_mirolor_client", known, "{ \"version\": \"1.0.0.0\" }");
            var config = ClientSettings.Current;
            var before = config.ClientActivationCode;
            try
            {
                // The activation page's check: a GET of the update address built with the code.
                config.ClientActivationCode = known;
                // The update address is built from the activation code; a download without an
                // exception means the code is accepted.
                using (var web = new WebClient()) web.DownloadString(config.UpdateServerHelper.UpdateUri);
                config.ClientActivationCode = "STUD07.SCONOSCIUTO";
                var refused = Assert.Throws<WebException>(() => new WebClient().DownloadString(config.UpdateServerHelper.UpdateUri));
                Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)refused.Response).StatusCode);
            }
            finally
            {
                // Only the in-memory value is restored; nothing here saves it.
                config.ClientActivationCode = before;
                Vendor.Answer("versione_mirolor_client", known, null);
            }
        }
    }
}
