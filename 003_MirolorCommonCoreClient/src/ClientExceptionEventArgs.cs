/*
 * Event data that carries an exception, used by the client core's OnClientException event.
 */
using System;

namespace Mirolor.Common.Core.Client
{
    public class ClientExceptionEventArgs : EventArgs
    {
        public Exception Exception { get; set; }
    }
}
