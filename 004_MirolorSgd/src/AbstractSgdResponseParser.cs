using System.Linq;
using System.Xml.Linq;

namespace Mirolor.Sgd
{
    /// <summary>
    /// Implementazione di base di un parser di XML restituiti dai web-services SGD.
    /// </summary>
    /// <typeparam name="T">tipo rappresentato dall'XML</typeparam> 
    /// <since>1.0</since>
    internal abstract class AbstractSgdResponseParser<T> : ISgdResponseParser<T>
    {
        /// <summary>
        /// Malformed XML makes XDocument.Parse throw; the exception is not caught here.
        /// </summary>
        public T ParseResponse(string xml)
        {
            var doc = XDocument.Parse(xml);
            return ParseResponseInternal(doc);
        }

        internal abstract T ParseResponseInternal(XDocument document);

        protected string GetAttribute(XElement element, string attributeName)
        {

            // Searches every descendant "attr" element, nested ones included, and returns the
            // first match or null. An "attr" element without a name attribute throws.
            return
                (from c in element.Descendants("attr")
                 where c.Attribute("name").Value == attributeName
                 select c.Value).FirstOrDefault();
        }
    }
}
