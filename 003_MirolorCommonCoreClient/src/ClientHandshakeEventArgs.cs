/*
 * Handshake event data: the user name, VnotName and VnotDescription, plus the service name and URI
 * that IServiceInfo requires.
 */
using System;

namespace Mirolor.Common.Core.Client
{
    public class ClientHandshakeEventArgs : EventArgs, IServiceInfo
    {
        public string Username    { get; set; }
        public string VnotName    { get; set; }
        public string VnotDescription { get; set; }
        public string ServiceName { get; set; }
        public Uri    ServiceUri  { get; set; }
    }
}
