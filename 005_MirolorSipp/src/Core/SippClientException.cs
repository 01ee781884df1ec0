/*
 * Exception raised by the Sipp client, as in SendMessage, carrying a message and optionally the
 * underlying cause.
 */
using System;

namespace Mirolor.Sipp.Core
{
    /// <summary>
    /// Exception del Client Sipp
    /// </summary>
    public class SippClientException : Exception
    {
        public SippClientException(string message) : base(message)
        {

        }

        public SippClientException(string message, Exception inner)
            : base(message, inner)
        {

        }
    }
}
