/*
 * Exception that SippWebDavClient uses for failed WebDAV transfers, optionally wrapping the cause.
 */
using System;

namespace Mirolor.Sipp.Core
{
    public class SippDavException : Exception
    {
        public SippDavException(string message) : base(message)
        {

        }

        public SippDavException(string message, Exception inner)
            : base(message, inner)
        {

        }
    }
}
