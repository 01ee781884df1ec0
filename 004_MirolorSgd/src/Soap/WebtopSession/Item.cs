using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Mirolor.Sgd.Soap.WebtopSession
{
    [GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [DebuggerStepThrough()]
    [XmlTypeAttribute(Namespace = "http://sgd.sun.com/webservices/param")]
    public partial class Item
    {
        /// <remarks/>
        [XmlElementAttribute(IsNullable = true, Order = 0)]
        public string key { get; set; }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true, Order = 1)]
        public object value { get; set; }
    }

}
