/*
 * Session type carrying the process of a launched NoMachine player. Its Builder stores the process
 * and copies it onto a new session in CreateEmulatorSession; Self returns this so chained calls
 * keep the derived Builder type.
 */
using System.Diagnostics;
using Mirolor.Common.Core.Client;

namespace Mirolor.Client.NoMachine
{
    public class NoMachineEmulatorSession : EmulatorSession
    {
        public Process ProcessRef { get; private set; }

        public class Builder : AbstractBuilder<Builder, NoMachineEmulatorSession>
        {
            private Process _processRef;

            public Builder ProcessRef(Process processRef)
            {
                _processRef = processRef;
                return Self();
            }

            public override NoMachineEmulatorSession CreateEmulatorSession() => new NoMachineEmulatorSession()
            {
                ProcessRef = _processRef
            };

            public override Builder Self() => this;

        }

    }
}
