/*
 * Tests for MirolorAutoUpdater that serve a version descriptor and a package from a local HTTP
 * server. Serve fills the server's bodies by path and points the descriptor's child entries at the
 * package. The tests then check four things: which entry each machine gets, that a package whose
 * checksum differs is refused before anything runs, how machine lists are checked, and that a
 * blank descriptor is rejected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Mirolor.AutoUpdater;
using Xunit;

namespace Mirolor.Tests
{
    public class AutoUpdaterTests
    {
        private const string VersionJson = @"{
  ""version"": ""1.0.0.0"", ""updateUrl"": ""http://127.0.0.1/none.zip"", ""sha256"": """",
  ""children"": {
    ""clientId: cli9, cli7"": { ""version"": ""3.0.0.0"", ""updateUrl"": ""URL"", ""sha256"": ""SHA"" },
    ""stud, !studx"": { ""version"": ""2.0.0.0"", ""updateUrl"": ""URL"", ""sha256"": ""SHA"" }
  }
}";

        /// <summary>
        /// Returns the server undisposed together with the descriptor address, so the caller must
        /// dispose it; the package is served at /update.zip and the descriptor at /version.
        /// </summary>
        private static (LoopbackHttp server, Uri versionUri) Serve(byte[] zip, string sha)
        {
            var server = new LoopbackHttp();
            server.Bodies["/update.zip"] = zip;
            var json = VersionJson.Replace("URL", new Uri(server.BaseUri, "update.zip").ToString()).Replace("SHA", sha);
            server.Bodies["/version"] = Encoding.UTF8.GetBytes(json);
            return (server, new Uri(server.BaseUri, "version"));
        }

        [Fact]
        public void UpdateCheckChoosesTheEntryOfTheClientIdThenOfTheMachine()
        {
            // The checksum "00" never matters here, since only the chosen versions are compared.
            var (server, uri) = Serve(new byte[] { 1 }, "00");
            using (server)
            {
                var found = new MirolorAutoUpdater().getClientsVersion(uri, new List<ClientInfo>
                {
                    new ClientInfo("stud01", clientId: "cli7"),
                    new ClientInfo("stud02"),
                    new ClientInfo("studx1"),
                    new ClientInfo("other"),
                });
                Assert.Equal(new Version(3, 0, 0, 0), found["stud01"].Version);
                Assert.Equal(new Version(2, 0, 0, 0), found["stud02"].Version);
                Assert.Equal(new Version(1, 0, 0, 0), found["studx1"].Version);
                Assert.Equal(new Version(1, 0, 0, 0), found["other"].Version);
            }
        }

        [Fact]
        public void UpdateWhosePackageChecksumDiffersIsRefusedBeforeItStarts()
        {
            var zip = Encoding.ASCII.GetBytes("not the package that was announced");
            // The hex SHA-256 of the single byte 1, not of the served bytes, so the announced
            // checksum cannot match the package.
            var wrongSha = string.Concat(SHA256.Create().ComputeHash(new byte[] { 1 }).Select(b => b.ToString("x2")));
            var (server, uri) = Serve(zip, wrongSha);
            using (server)
            {
                var temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
                var exited = false;
                var updater = new MirolorAutoUpdater { TempFolder = temp };
                Assert.Throws<InvalidDataException>(() => updater.Start(uri, new Version(1, 5), "Mirolor.Client", () => exited = true, "stud01"));
                Assert.False(exited);
                Assert.False(File.Exists(Path.Combine(temp, "Mirolor.Updater.exe")));
            }
        }

        [Fact]
        public void ForbiddenCharactersInAMachineListAreAnErrorOnlyForTestMachines()
        {
            var updater = new MirolorAutoUpdater();
            // A "*" in the list is tolerated for an ordinary machine, which simply does not match,
            // but throws when the machine name begins with the third argument.
            Assert.False(updater.childMatches("stud*", "stud01", "vnottest"));
            Assert.Throws<ArgumentException>(() => updater.childMatches("stud*", "vnottest01", "vnottest"));
        }

        [Fact]
        public void BlankVersionDescriptorIsRejected()
        {
            // A descriptor of only white space counts as blank.
            Assert.Throws<ArgumentException>(() => new JsonUpdateInfoParser().ParseUpdateInfo(" "));
        }
    }
}
