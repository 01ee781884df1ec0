namespace Mirolor.Client.Core
{
    /// <summary>
    /// Indicates the class has the abilty of forwading a set of
    /// arguments (used to start an App Com instance incorrectly)
    /// to the client if it's already active.
    /// </summary>
    interface ICommandLineArgsSender
    {
        /// <summary>
        /// Sends the specified command line arguments
        /// </summary>
        /// <param name="args">Command line args to be sent</param>
        void SendArgs(string[] args);
    }
}
