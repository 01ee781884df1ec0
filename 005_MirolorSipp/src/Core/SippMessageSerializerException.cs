/*
 * Sealed exception thrown by JsonSippMessageSerializer and SippMessageConverter when a message
 * cannot be serialized or deserialized, optionally wrapping the cause.
 */
using System;

namespace Mirolor.Sipp.Core
{
    /// <summary>
    /// Exception durante la serializzazione/deserializzazione
    /// </summary>
    public sealed class SippMessageSerializerException : Exception
    {
        public SippMessageSerializerException(string message) : base(message)
        {

        }

        public SippMessageSerializerException(string message, Exception inner)
            : base(message, inner)
        {

        }
    }
}
