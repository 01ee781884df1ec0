/*
 * Event data for the shutdown event that carries the service name and URI.
 */
using System;

namespace Mirolor.Common.Core.Client
{
    public class MirolorShutdownEventArgs : EventArgs, IServiceInfo
    {
        public string ServiceName { get; set; }
        public Uri    ServiceUri  { get; set; }
    }

}
