/*
 * Reads the authentication response into an SgdUserSession. FirstOrDefault keeps only the first
 * element, the root, and the attribute lookup searches every "attr" below it, so a missing
 * attribute leaves its property null.
 */
using System.Linq;
using System.Xml.Linq;

namespace Mirolor.Sgd
{
    /// <summary>
    /// Parser dell'XML di risposta dell'operazione di autenticazione.
    /// </summary>
    /// <since>1.0</since>
    internal class SgdUserSessionParser : AbstractSgdResponseParser<SgdUserSession>
    {
        internal override SgdUserSession ParseResponseInternal(XDocument document)
        {
            return
                (from response in document.Descendants()
                    select new SgdUserSession()
                    {
                        CommonName = GetAttribute(response, "cn"),
                        SessionCookie = GetAttribute(response, "scottasessioncookie")
                    }).FirstOrDefault();
        }
    }
}
