/*
 * Checks OS support, reports the executable path and running state, and launches an application
 * into an NXSession.
 */
namespace Mirolor.Client.NoMachine
{
    public interface INoMachineLauncher
    {
        bool IsOsSupported(string osName);
        string ExecutablePath { get; }
        bool IsRunning { get; }

        NXSession Launch( NoMachineApplication nxApp);
    }
}
