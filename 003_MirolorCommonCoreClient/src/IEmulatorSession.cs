/*
 * Read-only view of a session's id, launch time and application name.
 */
namespace Mirolor.Common.Core.Client
{
    public interface IEmulatorSession
    {
        string SessionId       { get; }
        long   LaunchTime      { get; }
        string ApplicationName { get; }
    }
}
