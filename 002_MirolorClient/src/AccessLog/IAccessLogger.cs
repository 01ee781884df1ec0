/*
 * Declares a contract that records one access for a username and vnot value.
 */
namespace Mirolor.Client.AccessLog
{
  public interface IAccessLogger
  {
    void LogAccess(string username, string vnot);
  }
}
