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
    [MessageContractAttribute(WrapperName = "adminLookupSession", WrapperNamespace = "http://sgd.sun.com/webservices/document/webtopsession", IsWrapped = true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    internal partial class adminLookupSessionRequest
    {
        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace = "http://sgd.sun.com/webservices/document/webtopsession", Order = 0)]
        public string sessioncookie;

        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace = "http://sgd.sun.com/webservices/document/webtopsession", Order = 1)]
        public string sessionid;

        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace = "http://sgd.sun.com/webservices/document/webtopsession", Order = 2)]
        [XmlElementAttribute("desattrs")]
        public string[] desattrs;

        /// <remarks/>
        public adminLookupSessionRequest()
        {
        }

        /// <remarks/>
        public adminLookupSessionRequest(string sessioncookie, string sessionid, string[] desattrs)
        {
            this.sessioncookie = sessioncookie;
            this.sessionid = sessionid;
            this.desattrs = desattrs;
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [DebuggerStepThrough()]
    [MessageContractAttribute(WrapperName = "adminLookupSessionResponse", WrapperNamespace = "http://sgd.sun.com/webservices/document/webtopsession", IsWrapped = true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    internal partial class adminLookupSessionResponse
    {
        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace = "http://sgd.sun.com/webservices/document/webtopsession", Order = 0)]
        public string @return;

        /// <remarks/>
        public adminLookupSessionResponse()
        {
        }

        /// <remarks/>
        public adminLookupSessionResponse(string @return)
        {
            this.@return = @return;
        }
    }
}
