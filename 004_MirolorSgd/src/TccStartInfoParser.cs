/*
 * Reads the start-TCC response into the TccStartInfo that StartClient stores and passes to the TCC
 * starter. Only the root element is used, and its "attr" descendants supply each field; the port
 * stays a string, and a missing attribute leaves its field null.
 */
using System.Linq;
using System.Xml.Linq;

namespace Mirolor.Sgd
{
    /// <summary>
    /// Parser dell'XML di risposta dell'operazione di avvio del TCC.
    /// </summary>
    /// <since>1.0</since>
    internal class TccStartInfoParser : AbstractSgdResponseParser<TccStartInfo>
    {
        internal override TccStartInfo ParseResponseInternal(XDocument document)
        {
            return
                (from response in document.Descendants()
                    select new TccStartInfo()
                    {
                        ConnectionCookie = GetAttribute(response, "connectioncookie"),
                        Server = GetAttribute(response, "server"),
                        Port = GetAttribute(response, "port"),
                        Version = GetAttribute(response, "version")
                    }).FirstOrDefault();
        }
    }
}
