namespace Mirolor.Client.Core
{
    /// <summary>
    /// Indicates the class has the abilty of scanning the
    /// command line args and process it accordingly. This
    /// is useful for links a avoiding command line arguments
    /// token limit.
    /// </summary>
    interface ICommandLineArgsReceiver
    {
        /// <summary>
        /// Registers a new command line args processor, which
        /// will proceed when the args are forwarded.
        /// </summary>
        /// <param name="processor">The command line args processor.</param>
        void AddCommandLineArgsProcessor(ICommandLineArgsProcessor processor);
    }
}
