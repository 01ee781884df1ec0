using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace Mirolor.Sgd.Soap.WebtopSession
{
    /// <remarks/>
    [GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [DebuggerStepThrough()]
    [MessageContractAttribute(WrapperName = "authenticateExt", WrapperNamespace = "http://sgd.sun.com/webservices/document/webtopsession", IsWrapped = true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    internal partial class authenticateExtRequest
    {
        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace = "http://sgd.sun.com/webservices/document/webtopsession", Order = 0)]
        public string user;

        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace = "http://sgd.sun.com/webservices/document/webtopsession", Order = 1)]
        public string passwd;

        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace = "http://sgd.sun.com/webservices/document/webtopsession", Order = 2)]
        public string clientId;

        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace = "http://sgd.sun.com/webservices/document/webtopsession", Order = 3)]
        public string locale;

        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace = "http://sgd.sun.com/webservices/document/webtopsession", Order = 4)]
        [XmlElementAttribute("creds")]
        public Item[] creds;

        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace = "http://sgd.sun.com/webservices/document/webtopsession", Order = 5)]
        [XmlElementAttribute("feature")]
        public Item[] feature;

        /// <remarks/>
        public authenticateExtRequest()
        {
        }

        /// <remarks/>
        public authenticateExtRequest(string user, string passwd, string clientId, string locale, Item[] creds, Item[] feature)
        {
            this.user = user;
            this.passwd = passwd;
            this.clientId = clientId;
            this.locale = locale;
            this.creds = creds;
            this.feature = feature;
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [DebuggerStepThrough()]
    [MessageContractAttribute(WrapperName = "authenticateExtResponse", WrapperNamespace = "http://sgd.sun.com/webservices/document/webtopsession", IsWrapped = true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    internal partial class authenticateExtResponse
    {
        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace = "http://sgd.sun.com/webservices/document/webtopsession", Order = 0)]
        public string @return;

        /// <remarks/>
        public authenticateExtResponse()
        {
        }

        /// <remarks/>
        public authenticateExtResponse(string @return)
        {
            this.@return = @return;
        }
    }
}
