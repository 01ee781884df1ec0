/*
 * Builds the helpers that handlers depend on. Each call reads the configuration as it is at that
 * moment and returns a new instance, so helpers made at different times can use different
 * settings. The URL and TeamViewer openers are returned as delegates.
 */
using Mirolor.Client.Config;
using Mirolor.Sipp.Core.Handlers;
using Mirolor.Utils;

namespace Mirolor.Client.Core
{
    /// <summary>
    /// Builds the helpers shared by the handlers, from the current configuration.
    /// </summary>
    static class DependencyFactory
    {
        public static ITempHelper CreateTempHelper()
        {
            var configuration = ConfigurationFactory.GetClientConfiguration();
            return new TempHelper(configuration.TempRootPath, configuration.TempDirDaysTTL);
        }

        public static IBackupper CreateBackupper()
        {
            var configuration = ConfigurationFactory.GetClientConfiguration();
            return new Backupper(configuration.BackupRootPath, configuration.BackupDirDaysTTLS);
        }

        /// <summary>
        /// Returns the method group itself; nothing is opened until the delegate is called.
        /// </summary>
        public static UrlOpener CreateUrlOpener() => OpenHelper.BrowseTo;

        public static TeamviewerOpener CreateTeamviewerOpener() =>
            new TeamviewerHelper(ConfigurationFactory.GetClientConfiguration()).OpenTeamviewer;
    }
}
