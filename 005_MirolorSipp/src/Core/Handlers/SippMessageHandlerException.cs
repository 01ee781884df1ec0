/*
 * Exception thrown by AbstractSippMessageHandler.HandleMessage when a message's payload has the
 * wrong type.
 */
using System;

namespace Mirolor.Sipp.Core.Handlers
{
    public class SippMessageHandlerException : Exception
    {
        public SippMessageHandlerException(string message) : base(message) { }

        public SippMessageHandlerException(string message, Exception inner) : base(message, inner) { }
    }
}
