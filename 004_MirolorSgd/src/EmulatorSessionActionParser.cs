using System.Linq;
using System.Xml.Linq;

namespace Mirolor.Sgd
{
    /// <summary>
    /// Parser della XML di risposta delle operazioni di avvio e ripristino di una sessione
    /// applicativa.
    /// </summary>
    /// <since>1.0</since>
    internal class EmulatorSessionActionParser : AbstractSgdResponseParser<SgdEmulatorSessionActionResult>
    {
        internal override SgdEmulatorSessionActionResult ParseResponseInternal(XDocument document)
        {
            return
                (from response in document.Descendants()
                    select new SgdEmulatorSessionActionResult()
                    {
                        // Like the other single-object parsers, it searches the whole document
                        // starting from the root element.
                        SessionId = GetAttribute(response, "scottasessionid")
                    }).FirstOrDefault();
        }
    }
}
