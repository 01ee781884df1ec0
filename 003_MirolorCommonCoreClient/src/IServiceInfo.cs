/*
 * Exposes a service's name and URI, and is implemented by several client event-data classes.
 */
using System;

namespace Mirolor.Common.Core.Client
{
    public interface IServiceInfo
    {
        string ServiceName { get; }
        Uri    ServiceUri  { get; }
    }

}
