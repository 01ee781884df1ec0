/*
 * Reports whether it supports an application and launches it through a client.
 */
namespace Mirolor.Common.Core.Client
{
    public interface IApplicationHandler
    {
        bool CanHandle(IApplication app);
        bool Launch(IClientCore client, IApplication app);
    }
}
