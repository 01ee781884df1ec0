using System.Collections.Generic;
using System.Linq;

namespace Mirolor.Client.NoMachine
{
    /// <summary>
    /// Strategy interface for weighing up available servers.
    /// </summary>
    public interface IServerSelectionPolicy
    {
        /// <summary>
        /// Selects the best suited server for the purpose of the launchers caller, for instance.
        /// </summary>
        /// <param name="serverList">List of hostnames under consideration.</param>
        /// <returns>A single hostname selected from the list based the stategy in effect.</returns>
        string SelectServer(IList<string> serverList);
    }
}
