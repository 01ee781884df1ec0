/*
 * Pairs an application with its collection of emulator sessions.
 */
using System.Collections.Generic;

namespace Mirolor.Common.Core.Client
{
    public interface IApplicationStatus
    {
        IApplication            Application { get; }
        ICollection<IEmulatorSession> Sessions    { get; }
    }
}
