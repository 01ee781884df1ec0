/*
 * Starts a phone call. It runs the configured command with the number as its argument, or, when no
 * command is set, passes the number straight to Process.Start.
 */
using System.Diagnostics;
using Mirolor.Client.Config;

namespace Mirolor.Client.Core
{
    sealed class PhoneCallHelper
    {
        private readonly IClientConfiguration configuration;

        public PhoneCallHelper(IClientConfiguration configuration)
            => this.configuration = configuration;

        public void PhoneCall(string phoneNumber)
        {
            var command = configuration.PhoneCallCommand;
            if (!string.IsNullOrWhiteSpace(command))
            {
                Serilog.Log.Debug("Telefono a {numero} con {command}", phoneNumber, command);
                // The number is passed unquoted as the whole argument string.
                Process.Start(command, phoneNumber);
            }
            else
            {
                Serilog.Log.Debug("Telefono a {numero} con start di sistema", phoneNumber);
                Process.Start(phoneNumber);
            }
        }

    }
}
