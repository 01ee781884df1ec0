/*
 * Describes an application by its application name and its common name.
 */
namespace Mirolor.Common.Core.Client
{
    public interface IApplication
    {
        string ApplicationName { get; }
        string CommonName      { get; }
    }
}
