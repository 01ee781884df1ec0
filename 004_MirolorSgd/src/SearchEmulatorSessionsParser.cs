/*
 * Turns the session-search response into a list with one SgdEmulatorSession for each "obj" element
 * named "emulatorsession". Id, application name and launch time come from the base class attribute
 * lookup. When nothing matches, the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Mirolor.Sgd
{
    /// <summary>
    /// Parser della XML di risposta dell'operazione di ricerca delle sessioni attive per
    /// l'utente.
    /// </summary>
    /// <since>1.0</since>
    internal class SearchEmulatorSessionsParser : AbstractSgdResponseParser<IList<SgdEmulatorSession>>
    {
        internal override IList<SgdEmulatorSession> ParseResponseInternal(XDocument document)
        {
            return (from obj in document.Descendants("obj")
                where obj.Attribute("name").Value == "emulatorsession"
                select new SgdEmulatorSession
                {
                    SessionId = GetAttribute(obj, "scottasessionid"),
                    ApplicationName = GetAttribute(obj, "scottasessionappname"),
                    LaunchTime = GetLaunchTime(obj)
                }).ToList();
        }

        private long GetLaunchTime(XElement element)
        {
            var launchTime = GetAttribute(element, "scottasessionlaunchtime");
            if (string.IsNullOrEmpty(launchTime))
            {
                return 0;
            }
            // NumberStyles.None accepts plain digits only, so "1557845934961" becomes that number,
            // while a sign, spaces or a value beyond long's range throws; a missing or empty
            // attribute already returned 0 above.
            return long.Parse(launchTime, NumberStyles.None, CultureInfo.InvariantCulture);
        }
    }
}
