/*
 * Launches the configured remote support command with Process.Start, after logging it at debug
 * level.
 */
using System.Diagnostics;
using Mirolor.Client.Config;

namespace Mirolor.Client.Core
{
    sealed class TeamviewerHelper
    {
        private readonly IClientConfiguration configuration;

        public TeamviewerHelper(IClientConfiguration configuration)
            => this.configuration = configuration;

        public void OpenTeamviewer()
        {
            var command = configuration.TeamviewerCommand;
            Serilog.Log.Debug("Avvio assistenza {command}", command);
            Process.Start(command);
        }
    }
}
