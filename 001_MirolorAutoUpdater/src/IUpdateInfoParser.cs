using System;

namespace Mirolor.AutoUpdater
{
    /// <summary>
    /// Interpreta il descrittore delle informazioni di versione
    /// </summary>
    public interface IUpdateInfoParser
    {
        /// <summary>
        /// Restituisce le informazioni di versione lette dalla stringa
        /// </summary>
        /// <param name="toParse">Il descrittore di versione</param>
        UpdateInfo ParseUpdateInfo(String toParse);
    }
}
