namespace Mirolor.Sgd.Soap.WebtopContent {
    [System.ServiceModel.MessageContractAttribute(WrapperName="lookupWebtopItems", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopcontent", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class lookupWebtopItemsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopcontent", Order=0)]
        public string sessioncookie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopcontent", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("objectnames")]
        public string[] objectnames;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopcontent", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("desattrs")]
        public string[] desattrs;
        
        public lookupWebtopItemsRequest() {
        }
        
        public lookupWebtopItemsRequest(string sessioncookie, string[] objectnames, string[] desattrs) {
            this.sessioncookie = sessioncookie;
            this.objectnames = objectnames;
            this.desattrs = desattrs;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="lookupWebtopItemsResponse", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopcontent", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class lookupWebtopItemsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopcontent", Order=0)]
        public string @return;
        
        public lookupWebtopItemsResponse() {
        }
        
        public lookupWebtopItemsResponse(string @return) {
            this.@return = @return;
        }
    }
}
