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
    [MessageContractAttribute(WrapperName = "adminSearchSession", WrapperNamespace = "http://sgd.sun.com/webservices/document/webtopsession", IsWrapped = true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    internal partial class adminSearchSessionRequest
    {
        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace = "http://sgd.sun.com/webservices/document/webtopsession", Order = 0)]
        public string sessioncookie;

        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace = "http://sgd.sun.com/webservices/document/webtopsession", Order = 1)]
        public string searchspec;

        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace = "http://sgd.sun.com/webservices/document/webtopsession", Order = 2)]
        [XmlElementAttribute("desattrs")]
        public string[] desattrs;

        /// <remarks/>
        public adminSearchSessionRequest()
        {
        }

        /// <remarks/>
        public adminSearchSessionRequest(string sessioncookie, string searchspec, string[] desattrs)
        {
            this.sessioncookie = sessioncookie;
            this.searchspec = searchspec;
            this.desattrs = desattrs;
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [DebuggerStepThrough()]
    [MessageContractAttribute(WrapperName = "adminSearchSessionResponse", WrapperNamespace = "http://sgd.sun.com/webservices/document/webtopsession", IsWrapped = true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    internal partial class adminSearchSessionResponse
    {
        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace = "http://sgd.sun.com/webservices/document/webtopsession", Order = 0)]
        public string @return;

        /// <remarks/>
        public adminSearchSessionResponse()
        {
        }

        /// <remarks/>
        public adminSearchSessionResponse(string @return)
        {
            this.@return = @return;
        }
    }
}
