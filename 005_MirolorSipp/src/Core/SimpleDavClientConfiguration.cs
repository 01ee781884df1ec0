/*
 * Holds the user name, password and base address that SippWebDavClient.ConfigureClient reads to
 * build its WebDAV client.
 */
using System;

namespace Mirolor.Sipp.Core
{
    /// <summary>
    /// Configurazione semplice client dav
    /// </summary>
    public class SimpleDavClientConfiguration : ISippDavClientConfiguration
    {
        public string Username { get; set; }

        public string Password { get; set; }

        public Uri BaseAddress { get; set; }
    }
}
