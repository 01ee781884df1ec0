/*
 * Holds what is known about one launched NoMachine player: its session file, process, start time
 * and view type, all fixed at construction.
 */
using System.Diagnostics;
using Mirolor.NoMachine;

namespace Mirolor.Client.NoMachine
{
    public class NXSession
    {
        public NXSFile NXSFile { get; }

        public Process ProcessRef { get; }

        public System.DateTime StartTime { get; }

        public NXViewType ViewType { get; }

        public NXSession(NXSFile nxsFile, Process nxProcess, System.DateTime dateTime, NXViewType viewType)
        {
            NXSFile = nxsFile;
            ProcessRef = nxProcess;
            StartTime = dateTime;
            ViewType = viewType;
        }
    }
}
