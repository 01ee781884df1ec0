using System;
using System.IO;
using System.Linq;
using Mirolor.Client.Config;
using Mirolor.Sgd;

namespace Mirolor.Client.Core
{
    /// <summary>
    /// Starts the SGD client installed under <see cref="IClientConfiguration.SgdClientsPath"/>, one
    /// folder per version: the configured custom version, else the newest installed one with the
    /// major version the server asks for, else the default version.
    /// </summary>
    class SgdTccStarter : AbstractTccStarter
    {
        internal const string ClientExecutableName = "tcc.exe";

        private readonly IClientConfiguration configuration;

        public SgdTccStarter(IClientConfiguration configuration) => this.configuration = configuration;

        protected override string GetClientExecutable(TccStartInfo tccStartInfo)
        {
            var version = configuration.SgdCustomClientVersion;
            if (string.IsNullOrWhiteSpace(version))
            {
                version = FindNewestInstalled(tccStartInfo.Version) ?? configuration.SgdDefaultClientVersion;
            }
            return Path.Combine(configuration.SgdClientsPath, version, ClientExecutableName);
        }

        private string FindNewestInstalled(string requestedVersion)
        {
            if (!Version.TryParse(requestedVersion, out var requested) || !Directory.Exists(configuration.SgdClientsPath))
            {
                return null;
            }
            return Directory.GetDirectories(configuration.SgdClientsPath)
                .Select(Path.GetFileName)
                .Select(name => Version.TryParse(name, out var v) ? new { name, v } : null)
                .Where(x => x != null && x.v.Major == requested.Major && File.Exists(Path.Combine(configuration.SgdClientsPath, x.name, ClientExecutableName)))
                .OrderByDescending(x => x.v)
                .FirstOrDefault()?.name;
        }
    }
}
