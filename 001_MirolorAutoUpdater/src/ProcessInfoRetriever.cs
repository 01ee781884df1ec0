using System;
using System.Diagnostics;
using System.IO;

namespace Mirolor.AutoUpdater
{
    /// <summary>
    /// Implementazione del servizio di recupero del percorso del processo corrente
    /// </summary>
    public class ProcessInfoRetriever : IProcessInfoRetriever
    {
        /// <summary>
        /// Restituisce il percorso di base dell'eseguibile corrente.
        /// </summary>
        public String GetProcessDirectory()
        {
            // This folder is passed to the updater as --output-path, where the package is
            // installed.
            return Path.GetDirectoryName(GetProcessExecutable());
        }

        public String GetProcessExecutable()
        {
            // The Process handle is disposed once the module path has been read.
            using (var process = Process.GetCurrentProcess())
            {
                return process.MainModule.FileName;
            }
        }
    }
}
