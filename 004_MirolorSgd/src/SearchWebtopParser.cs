/*
 * Turns the webtop-content response into a list with one SgdApplication for each "obj" element
 * named "webtopitem". Name, common name and location come straight from the base class attribute
 * lookup and are null when absent, while type and instance count go through the helpers below.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Mirolor.Sgd
{
    /// <summary>
    /// Parser della XML di risposta dell'operazione di ricerca delle applicazioni attive per
    /// l'utente.
    /// </summary>
    /// <since>1.0</since>
    internal class SearchWebtopParser : AbstractSgdResponseParser<IList<SgdApplication>>
    {
        internal override IList<SgdApplication> ParseResponseInternal(XDocument document)
        {
            return (from obj in document.Descendants("obj")
                where obj.Attribute("name").Value == "webtopitem"
                select new SgdApplication
                {
                    ApplicationName = GetAttribute(obj, "scottawebtopobjectname"),
                    ApplicationType = GetApplicationType(obj),
                    CommonName = GetAttribute(obj, "cn"),
                    MaxInstances = GetMaxInstances(obj),
                    Location = GetAttribute(obj, "scottalocation")
                }).ToList();
        }

        private SgdApplicationType GetApplicationType(XElement element)
        {
            var applicationType = GetAttribute(element, "scottawebtopobjectclass");
            // Only these two class strings are mapped; any other value, including a missing
            // attribute (null), falls through to Unknown.
            if (applicationType == "scottaxapplication")
            {
                return SgdApplicationType.XApplication;
            }
            if (applicationType == "scottahtmldocument")
            {
                return SgdApplicationType.HtmlDocument;
            }
            return SgdApplicationType.Unknown;
        }

        private int GetMaxInstances(XElement element)
        {
            var instances = GetAttribute(element, "scottamaxinstances");
            if (string.IsNullOrEmpty(instances))
            {
                return 0;
            }
            // Plain digits only: "4" gives 4, while a sign, spaces or a value above int's range
            // throws; an empty or missing attribute already returned 0 above.
            return int.Parse(instances, NumberStyles.None, CultureInfo.InvariantCulture);
        }
    }
}
