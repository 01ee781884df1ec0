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
    [MessageContractAttribute(WrapperName = "adminEndSessions", WrapperNamespace = "http://sgd.sun.com/webservices/document/webtopsession", IsWrapped = true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    internal partial class adminEndSessionsRequest
    {
        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace = "http://sgd.sun.com/webservices/document/webtopsession", Order = 0)]
        public string sessioncookie;

        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace = "http://sgd.sun.com/webservices/document/webtopsession", Order = 1)]
        [XmlElementAttribute("sessionids")]
        public string[] sessionids;

        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace = "http://sgd.sun.com/webservices/document/webtopsession", Order = 2)]
        public bool logout;

        /// <remarks/>
        public adminEndSessionsRequest()
        {
        }

        /// <remarks/>
        public adminEndSessionsRequest(string sessioncookie, string[] sessionids, bool logout)
        {
            this.sessioncookie = sessioncookie;
            this.sessionids = sessionids;
            this.logout = logout;
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [DebuggerStepThrough()]
    [MessageContractAttribute(WrapperName = "adminEndSessionsResponse", WrapperNamespace = "http://sgd.sun.com/webservices/document/webtopsession", IsWrapped = true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    internal partial class adminEndSessionsResponse
    {
        /// <remarks/>
        [MessageBodyMemberAttribute(Namespace = "http://sgd.sun.com/webservices/document/webtopsession", Order = 0)]
        public string @return;

        /// <remarks/>
        public adminEndSessionsResponse()
        {
        }

        /// <remarks/>
        public adminEndSessionsResponse(string @return)
        {
            this.@return = @return;
        }
    }
}
