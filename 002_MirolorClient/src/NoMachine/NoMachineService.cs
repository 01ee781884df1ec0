using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using Serilog;
using Mirolor.Client.Core;
using Mirolor.Utils;
using static Mirolor.Client.Properties.Resources;

namespace Mirolor.Client.NoMachine
{
    /// <summary>
    /// Picks the launcher that fits the current OS and runs it, offering a download page when the
    /// launch fails.
    /// </summary>
    public class NoMachineService
    {
        private static readonly IList<INoMachineLauncher> _launchers = new List<INoMachineLauncher>
        {
            new WindowsNoMachineLauncher()
        };
 


        /// <summary>
        /// Launches the appropriate NoMachine emulator based on execution context/system.
        /// The selected emulator is subsequentially passed the NoMachine Applicatione <see cref="NoMachineApplication"/>
        /// </summary>
        /// <exception cref="NoMachineException">if the current system is not supported by NoMachine and if the NoMachine launch produces errors</exception>
        /// <returns>a representation of the NoMachine session launched.</returns>
        public static NXSession Launch(NoMachineApplication nxApp)
        {
            // When no launcher supports the OS, this throws before any dialog is shown.
            INoMachineLauncher launcher = FindLauncher()
                .OrElseThrow(() => { throw new NoMachineException(ErrNxUnsupportedOS); });

			try { 
				return launcher.Launch(nxApp);
			}
			catch (System.Exception e)
			{
                // Every launch failure shows this prompt, whatever its cause.
                MessageBoxResult result = MessageBox.Show("Sembra che nel PC non sia installato NoMachine. Vuoi aprire la pagina di download del software?", "Player non installato",
                    MessageBoxButton.YesNo, MessageBoxImage.Error);

                if (result == MessageBoxResult.Yes)
                {
                    try
                    {
                        // The download page is chosen from the OS description, and for any other
                        // OS nothing is opened.
                        string osName = RuntimeInformation.OSDescription;
                        if (StringUtils.ContainsIgnoreCase(osName, "mac"))
                        {
                            OpenHelper.BrowseTo("https://download.nomachine.com/it/download/?id=7&platform=mac");
                        }
                        else if (StringUtils.ContainsIgnoreCase(osName, "windows"))
                        {
                            OpenHelper.BrowseTo("https://download.nomachine.com/it/download/?id=3&platform=windows");
                        }
                    }
                    catch (System.Exception x)
                    {
                        // A failure to open the browser replaces the original launch error.
                        throw new NoMachineException($"Impossible aprire il link per il download NoMachine: {x.Message}");
                    }
                    
                }

                throw e;
			}

        }

        /// <summary>
        /// @returns the path of the executable of the selected NoMachine emulator.
        /// @exception throws if the current OS in not supported by NoMachine.
        /// </summary>
        public static string GetExecutablePath() => FindLauncher().Get.ExecutablePath;

        /// <summary>
        /// @returns lets the caller know if there's already a NoMachine emulator running.
        /// This is useful to know if there is the need to resume an existing session
        /// or creating a new one.
        /// @exception throws if the current OS in not supported by NoMachine.
        /// </summary>
        public static bool IsRunning() => FindLauncher().Get.IsRunning;

        /// <summary>
        /// An empty Optional means no launcher supports the OS. Get on it is what the callers above
        /// rely on to throw.
        /// </summary>
        private static Optional<INoMachineLauncher> FindLauncher()
        {
            return Optional<INoMachineLauncher>.Of(_launchers.FirstOrDefault(l => l.IsOsSupported(RuntimeInformation.OSDescription)));
        }
    }
}
