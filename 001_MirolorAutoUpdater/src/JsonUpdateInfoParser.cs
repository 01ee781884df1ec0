/*
 * Turns descriptor text into an UpdateInfo tree through Newtonsoft deserialization, nested
 * children included; null, empty or whitespace-only text is rejected with ArgumentException before
 * parsing.
 */
using System;
using Newtonsoft.Json;

namespace Mirolor.AutoUpdater
{
    /// <summary>
    /// Parser json per le informazioni di versione
    /// </summary>
    public class JsonUpdateInfoParser: IUpdateInfoParser
    {
        /// <inheritdoc/>
        public UpdateInfo ParseUpdateInfo(String toParse)
        {
            if (String.IsNullOrWhiteSpace(toParse)) { throw new ArgumentException("La stringa con il descrittore di versione non è valida", nameof(toParse)); }

            return JsonConvert.DeserializeObject<UpdateInfo>(toParse);
        }
    }
}
