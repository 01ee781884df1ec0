using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mirolor.Client.Config;
using Mirolor.Client.NoMachine.Nxs;
using Mirolor.NoMachine;
using Mirolor.Utils;
using Serilog;
using Mirolor.Utils.Tcping;
using static Mirolor.Client.Properties.Resources;

namespace Mirolor.Client.NoMachine
{
    /// <summary>
    /// NoMachine exception, comprising a NoMachine specific error
    /// message with detailed information (if any) on the command
    /// line executed.
    /// </summary>
    public sealed class NoMachineException : Exception
    {
        /// <summary>
        /// Constructs a new instance of this class.
        /// </summary>
        /// <param name="message">Text message with details about the error</param>
        public NoMachineException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Shared launch flow: check the installation, rebuild the session file from a template, and
    /// start the player.
    /// </summary>
    public abstract class AbstractNoMachineLauncher : INoMachineLauncher
    {
        // NXS File known keys
        private const string NxsKeyFrontendHost = "MIROLOR_FRONTEND_HOST";
        /// <summary>
        /// These keys are written into the session template together with the chosen server.
        /// </summary>
        private const string NxsKeyUser = "MIROLOR_USER";
        private const string NxsKeyAuth = "MIROLOR_PWD";

        // Configurable option
        private const int DefaultNoMachinePort = 4000;


        /// <summary>
        /// Path of NoMachine executable file.
        /// </summary>
        public abstract string ExecutablePath { get; }

        /// <summary>
        /// Flag indicating whether NoMachine is running or not (in this case,
        /// a NoMachine player has been already launched and it's possible
        /// to resume a session instead of starting a new one).
        /// </summary>
        public abstract bool IsRunning { get; }

        public abstract bool IsOsSupported(string osName);

        /// <summary>
        /// check whether NoMachine is installed and ready on the machine.
        /// </summary>
        /// <returns><code>true</code> if NoMachine is installed, <code>false</code> otherwise.</returns>
        protected abstract bool IsValidNoMachineInstallation();

        /// <summary>
        /// Launches NoMachine with the specified NoMachine Session file (NxSession).
        /// </summary>
        /// <param name="nxsFile">Path to the NoMachine credential file (NxSession)
        /// that is loaded when NoMachine window is opened.</param>
        /// <returns>A process reference of the NoMachine launched.</returns>
        /// <exception cref="NoMachineException">if the command line fails.</exception>
        protected abstract NXSession LaunchNoMachine(NXSFile nxsFile, NoMachineApplication nxApp);

        /// <summary>
        /// Throws when no server is configured or none answers. The template is chosen by the
        /// resource name of the view type.
        /// </summary>
        protected NXSFile CreateNXSFile(FileInfo targetFile, string auth, string user, NoMachineApplication nxApp)
        {
            var nxServer = FindValidNoMachineServer()
                ?? throw new Exception(ErrNxNoAvailableServer);

            var byteTemplate =
                (byte[]) NXSResources.ResourceManager.GetObject(nxApp.ViewType.TemplateResourceName);

            var nxs = NXSFileBuilder.FromBytes(byteTemplate)
                .AddOption(NxsKeyFrontendHost, nxServer)
                .AddOption(NxsKeyUser, user)
                .AddOption(NxsKeyAuth, auth)
                .Save(targetFile.FullName);

            return new NXSFile(nxs, new Uri("nx://" + nxServer), user);
        }

        /// <summary>
        /// Launches the specified nxplayer.
        ///
        /// If a previously generated session file exists, its user and authentication
        /// data are reused in the new session file.
        /// </summary>
        /// <param name="nxApp">NoMachine Application settings
        /// (including the user that is going to connected to the NoMachine Server).</param>
        /// <returns>The session that has been launched successfully.</returns>
        public NXSession Launch(NoMachineApplication nxApp)
        {
            Log.Information("Launching NoMachine");
            
            if (!IsValidNoMachineInstallation())
                throw new NoMachineException(ErrNxInstallationNotFound);

            // The session file is written next to the assemblies, so each view type reuses one
            // fixed path.
            var userDir = new DirectoryInfo(FileUtils.GetAssembliesPath());
            var nxsFile = new FileInfo(Path.Combine(userDir.FullName, nxApp.ViewType.Filename));

            var previousAuth = string.Empty;
            var previousUsername = string.Empty;

            var fileExists = nxsFile.Exists;
            // Parse and backup previous *nxs file to reuse params

            if (fileExists)
            {
                // If an existing file cannot be read, the launch is aborted, so its credentials
                // are never silently lost.
                if (!FileUtils.TryReadAllLines(nxsFile.FullName, out var prevNxs))
                    throw new NoMachineException(ErrNxUnableToReadNXSFile);

                previousAuth = ExtractValueFromNXS(prevNxs, "Auth");
                previousUsername = ExtractValueFromNXS(prevNxs, "User");

                // The old file is deleted only after its user and auth values have been read, and
                // it is then recreated with them.
                File.Delete(nxsFile.FullName);
            }

            var nxs = CreateNXSFile(nxsFile, previousAuth, previousUsername, nxApp);

            return LaunchNoMachine(nxs, nxApp);
        }

        private string FindValidNoMachineServer()
        {
            // A missing or empty server list gives null, which CreateNXSFile turns into an
            // exception.
            IList<string> nxServerList = _config.CloudNxServerList;
            if (CollectionUtils.IsNullOrEmpty(nxServerList))
                return null;

            return _serverSelectionPolicy.SelectServer(nxServerList);
        }

        private static readonly IClientConfiguration _config = ConfigurationFactory.Current;
        private static readonly IServerSelectionPolicy _serverSelectionPolicy = ServerSelectionPolicies.OfLambda(SelectNxServerPolicy);


        /// <summary>
        /// The server is picked deterministically from the trailing numbers of the client name and
        /// the user name. For example, user u7 on client pc12 with 4 servers gives (7+12)%4 = 3,
        /// the fourth server.
        /// </summary>
        private static string SelectNxServerPolicy(IList<string> nxServerList)
        {
            if (CollectionUtils.IsNullOrEmpty(nxServerList))
            {
                Log.Information("No NoMachine server is available");
                return null;
            }

            // Without a logged user no server is chosen, because the user number is part of the
            // index.
            if (!UserLoginTracer.Instance.IsLogged())
            {
                Log.Information("No User seems to be logged in.");
                return null;
            }

            string clientName = ConfigurationFactory.Current.GetServerName();
            string user = UserLoginTracer.Instance.LoggedUser;

            int clientNum = NumberUtils.GetTrailingInt(clientName);
            int userNum = NumberUtils.GetTrailingInt(user);


            string selServer = nxServerList[(userNum + clientNum) % nxServerList.Count];

            // A zero round-trip from the TCP ping counts as unreachable. That server is dropped
            // and the choice is repeated on the rest, which ends with null once the list is empty.
            if (TcpingClient.Ping(selServer, DefaultNoMachinePort) == TimeSpan.Zero)
            {
                Log.Information("Failed TCP ping to \"{}\".", selServer);
                List<string> filteredList = nxServerList.Where(s => s != selServer).ToList();
                return (SelectNxServerPolicy(filteredList));
            }
            return selServer;
        }

        private static string ExtractValueFromNXS(string nxsFileContent, string key)
        {
            // Matches key="Name" ... value="x", ignoring case, and returns an empty string when
            // there is no match.
            string expression = "key=\"" + Regex.Escape(key) + "\".*?value=\"([^\"]*)\"";
            var regex = new Regex(expression, RegexOptions.IgnoreCase);
            Match match = regex.Match(nxsFileContent);
            return match.Success && match.Groups.Count >= 1
                ? match.Groups[1].Value
                : string.Empty;
        }
    }

    public class WindowsNoMachineLauncher : AbstractNoMachineLauncher
    {
        // Player startup
        private const string NxExeName = "nxplayer";
        private const string NxExePath = @"C:\Program Files\NoMachine\bin";
        private const string NxEnterpriseExePath = @"C:\Program Files\NoMachine Enterprise Client\bin";
 
        public override string ExecutablePath => GetExePath();

        /// <summary>
        /// Any process whose name starts with nxplayer counts as a running player.
        /// </summary>
        public override bool IsRunning =>
            IEnumerableUtils
                .FindFirst(System.Diagnostics.Process.GetProcesses(),
                    p => p.ProcessName.StartsWith(NxExeName)).IsPresent;

        public override bool IsOsSupported(string osName) => StringUtils.ContainsIgnoreCase(osName, "windows");

        protected override bool IsValidNoMachineInstallation() => !string.IsNullOrWhiteSpace(GetExePath());

        protected override NXSession LaunchNoMachine(NXSFile nxsFile, NoMachineApplication nxApp)
        {
            try
            {
                // --session loads the generated file. The path is quoted so that spaces in the
                // install folder keep it as one argument.
                var proc = System.Diagnostics.Process.Start(GetExePath(), $" --session \"{nxsFile.FileRef.FullName}\" --hide --exit-always");
                return new NXSession(nxsFile, proc, DateTime.Now, nxApp.ViewType);
            }
            catch (IOException e)
            {
                throw new NoMachineException(e.Message);
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                throw new NoMachineException(e.Message);
            }
        }

        /// <summary>
        /// The standard install folder is preferred over the Enterprise Client folder, and null
        /// means neither is present.
        /// </summary>
        private string GetExePath()
        {
            if (File.Exists($@"{NxExePath}\{NxExeName}.exe"))
            {
                return $@"{NxExePath}\{NxExeName}.exe";
            }

            if (File.Exists($@"{NxEnterpriseExePath}\{NxExeName}.exe"))
            {
                return $@"{NxEnterpriseExePath}\{NxExeName}.exe";
            }

            return null;
        }
    }
}
