/*
 * Claims only NoMachineApplication instances and forwards launching to the client core, giving
 * false when the client is null.
 */
using Mirolor.Common.Core.Client;

namespace Mirolor.Client.NoMachine
{
    public class NoMachineHandler : IApplicationHandler
    {
        public bool CanHandle(IApplication app) => app is NoMachineApplication;

        public bool Launch(IClientCore client, IApplication app) => client?.StartApplication(app) ?? false;
    }
}
