namespace Mirolor.Client.Core
{
    /// <summary>
    /// Provides a class capable of processing command line arguments
    /// </summary>
    interface ICommandLineArgsProcessor
    {
        /// <summary>
        /// Indicates if the processor accepts the provided set of arguments before
        /// trying to process them
        /// </summary>
        /// <param name="args">Set of command line arguments</param>
        /// <returns><b>true</b> if the args can be processed, or<b>false</b> otherwise</returns>
        bool AcceptArgs(string[] args);

        /// <summary>
        /// Processes the command line arguments
        /// </summary>
        /// <param name="args">Set of command line args</param>
        void ProcessArgs(string[] args);
    }
}
