using System;
using System.IO;
using System.Linq;
using Mirolor.Client.Config;
using Mirolor.Client.Core;
using Mirolor.Client.NoMachine;
using Mirolor.Client.NoMachine.Nxs;
using Mirolor.NoMachine;

using Mirolor.Sgd;
using Mirolor.Utils;
using Xunit;

namespace Mirolor.Tests
{
    [Collection("client")]
    public class ClientPartsTests
    {
        [Fact]
        public void TccStarterRunsTheNewestClientOfTheRequestedMajorVersionWithTheStartInfo()
        {
            var sgd = Path.Combine(ClientSettings.Root, "sgd-" + Guid.NewGuid().ToString("N"));
            // For requested major 5, the 6.0.0 copy must be passed over, and 5.70.2 is expected
            // over 5.60.567 and 5.10.1.
            foreach (var version in new[] { "5.10.1", "5.70.2", "6.0.0", "5.60.567" })
            {
                Directory.CreateDirectory(Path.Combine(sgd, version));
                File.Copy(Path.Combine(ClientSettings.StubsBin, "tcc.exe"), Path.Combine(sgd, version, "tcc.exe"));
            }
            // Clearing SgdCustomClientVersion makes the starter choose by the requested version
            // rather than by a fixed one.
            var config = ClientSettings.Edit(c => { c.SgdClientsPath = sgd; c.SgdCustomClientVersion = null; });
            var starter = new SgdTccStarter(config);

            var process = starter.StartTcc(new TccStartInfo { ConnectionCookie = "K1", Server = "gw.example", Port = "5307", Version = "5.0" });
            var record = Path.Combine(sgd, "5.70.2", "tcc.args");
            // The record can exist before it is fully written, so the wait is for all eight
            // expected lines.
            Wait.Until(() => File.Exists(record) && File.ReadAllLines(record).Length >= 8);
            process.Kill();
            // Each start-info value becomes a flag and value pair, followed by two fixed flags.
            Assert.Equal(new[] { "-connectioncookie", "K1", "-server", "gw.example", "-port", "5307", "-compat-checked", "-no-browser" }, File.ReadAllLines(record));

            // There is no 7.x copy, and the test expects the 5.60.567 copy to be run instead.
            process = starter.StartTcc(new TccStartInfo { Version = "7.1" });
            Wait.Until(() => File.Exists(Path.Combine(sgd, "5.60.567", "tcc.args")));
            process.Kill();

            // A custom version takes precedence over the requested one: 5.10.1 runs although 5.0
            // would otherwise pick 5.70.2.
            ClientSettings.Edit(c => c.SgdCustomClientVersion = "5.10.1");
            process = starter.StartTcc(new TccStartInfo { Version = "5.0" });
            Wait.Until(() => File.Exists(Path.Combine(sgd, "5.10.1", "tcc.args")));
            process.Kill();
            // Restores the shared defaults so later tests in the collection start the copy set up
            // by the ClientSettings static constructor.
            ClientSettings.Edit(c => { c.SgdCustomClientVersion = null; c.SgdClientsPath = Path.GetDirectoryName(ClientSettings.TccFolder); });
        }

        [Fact]
        public void SecondStartHandsItsCommandLineToTheRunningClientWhichSavesTheCode()
        {
            // A unique pipe name keeps this channel apart from any running client or other test.
            var channel = new PipeCommandLineArgs("mirolor-test-" + Guid.NewGuid().ToString("N"));
            channel.AddCommandLineArgsProcessor(new StartupArgsProcessor());
            var code = "STUD02." + Guid.NewGuid().ToString("N").Substring(0, 6);
            var before = ClientSettings.Current.ClientActivationCode;
            try
            {
                // Acts as the second start; the first element stands for the executable name, as
                // in a real command line.
                channel.SendArgs(new[] { "Mirolor.Client.exe", "--set-client-code=" + code });
                // The code is saved asynchronously, so the test waits until the settings file
                // contains it.
                Wait.Until(() => File.ReadAllText(Path.Combine(FileUtils.GetAssembliesPath(), "sinfonclient.conf")).Contains(code));
                Assert.Equal(code, ClientSettings.Current.ClientActivationCode);
            }
            finally
            {
                ClientSettings.Edit(c => c.ClientActivationCode = before);
            }
        }

        [Fact]
        public void SessionFileOfEachViewIsBuiltFromItsOwnTemplate()
        {
            var folder = Wait.NewFolder();
            // Each view is paired with the Session value its own template must produce.
            foreach (var (view, session) in new[] { (NXViewType.Desktop, "unix-xdm"), (NXViewType.Web, "web") })
            {
                // The MIROLOR_ placeholders in the template are replaced by the options; the check
                // below confirms none are left.
                var file = NXSFileBuilder.FromBytes((byte[])NXSResources.ResourceManager.GetObject(view.TemplateResourceName))
                    .AddOption("MIROLOR_FRONTEND_HOST", "nx1.example").AddOption("MIROLOR_USER", "u7").AddOption("MIROLOR_PWD", "pw")
                    .Save(Path.Combine(folder, view.Filename));
                var text = File.ReadAllText(file.FullName);
                Assert.Contains($"key=\"Session\" value=\"{session}\"", text);
                Assert.Contains("value=\"nx1.example\"", text);
                Assert.Contains("key=\"User\" value=\"u7\"", text);
                Assert.DoesNotContain("MIROLOR_", text);
            }
        }

        [Fact]
        public void CnsReadWithoutAnyReaderEndsInTheNoReaderError()
        {
            // Relies on the test machine having no card reader attached.
            var e = Assert.Throws<InvalidOperationException>(() => DatiCNSHelper.GetDatiCNS());
            Assert.Equal(Mirolor.Client.Properties.Resources.ErrCnsNoReaders, e.Message);
        }
    }
}
