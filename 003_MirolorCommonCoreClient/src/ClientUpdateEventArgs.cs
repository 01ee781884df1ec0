/*
 * Event data holding a service name and URI, used by the client's session-update and login events.
 */
using System;

namespace Mirolor.Common.Core.Client
{
    public class ClientUpdateEventArgs : EventArgs, IServiceInfo
    {
        public string ServiceName { get; set; }
        public Uri    ServiceUri  { get; set; }
    }
}
