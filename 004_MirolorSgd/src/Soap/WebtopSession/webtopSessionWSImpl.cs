namespace Mirolor.Sgd.Soap.WebtopSession {
    using System.Diagnostics;
    using System.ServiceModel;
    using System.ComponentModel;

    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="authenticateWithSignedData", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopsession", IsWrapped=true)]
    internal class authenticateWithSignedDataRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=0)]
        public string signeddata;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("signaturedata")]
        public Item[] signaturedata;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=2)]
        public string clientId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=3)]
        public string locale;
        
        public authenticateWithSignedDataRequest() {
        }
        
        public authenticateWithSignedDataRequest(string signeddata, Item[] signaturedata, string clientId, string locale) {
            this.signeddata = signeddata;
            this.signaturedata = signaturedata;
            this.clientId = clientId;
            this.locale = locale;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="authenticateWithSignedDataResponse", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopsession", IsWrapped=true)]
    internal class authenticateWithSignedDataResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=0)]
        public string @return;
        
        public authenticateWithSignedDataResponse() {
        }
        
        public authenticateWithSignedDataResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="lookupSession", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopsession", IsWrapped=true)]
    internal class lookupSessionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=0)]
        public string sessioncookie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("desattrs")]
        public string[] desattrs;
        
        public lookupSessionRequest() {
        }
        
        public lookupSessionRequest(string sessioncookie, string[] desattrs) {
            this.sessioncookie = sessioncookie;
            this.desattrs = desattrs;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="lookupSessionResponse", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopsession", IsWrapped=true)]
    internal class lookupSessionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=0)]
        public string @return;
        
        public lookupSessionResponse() {
        }
        
        public lookupSessionResponse(string @return) {
            this.@return = @return;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="modifySession", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopsession", IsWrapped=true)]
    internal class modifySessionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=0)]
        public string sessioncookie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("data")]
        public Item[] data;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=2)]
        public string mode;
        
        public modifySessionRequest() {
        }
        
        public modifySessionRequest(string sessioncookie, Item[] data, string mode) {
            this.sessioncookie = sessioncookie;
            this.data = data;
            this.mode = mode;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="modifySessionResponse", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopsession", IsWrapped=true)]
    internal class modifySessionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=0)]
        public string @return;
        
        public modifySessionResponse() {
        }
        
        public modifySessionResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="modifySessionWithSignedData", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopsession", IsWrapped=true)]
    internal class modifySessionWithSignedDataRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=0)]
        public string sessioncookie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=1)]
        public string signeddata;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("signaturedata")]
        public Item[] signaturedata;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=3)]
        public string mode;
        
        public modifySessionWithSignedDataRequest() {
        }
        
        public modifySessionWithSignedDataRequest(string sessioncookie, string signeddata, Item[] signaturedata, string mode) {
            this.sessioncookie = sessioncookie;
            this.signeddata = signeddata;
            this.signaturedata = signaturedata;
            this.mode = mode;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="modifySessionWithSignedDataResponse", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopsession", IsWrapped=true)]
    internal class modifySessionWithSignedDataResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=0)]
        public string @return;
        
        public modifySessionWithSignedDataResponse() {
        }
        
        public modifySessionWithSignedDataResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="refreshClientInfoEx", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopsession", IsWrapped=true)]
    internal class refreshClientInfoExRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=0)]
        public string sessioncookie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("clientData")]
        public string[] clientData;
        
        public refreshClientInfoExRequest() {
        }
        
        public refreshClientInfoExRequest(string sessioncookie, string[] clientData) {
            this.sessioncookie = sessioncookie;
            this.clientData = clientData;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="refreshClientInfoExResponse", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopsession", IsWrapped=true)]
    internal class refreshClientInfoExResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=0)]
        public string @return;
        
        public refreshClientInfoExResponse() {
        }
        
        public refreshClientInfoExResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setTCCConfigurationOverrides", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopsession", IsWrapped=true)]
    internal class setTCCConfigurationOverridesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=0)]
        public string sessioncookie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=1)]
        public string useragent;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=2)]
        public string baseurl;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=3)]
        public string version;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=4)]
        public string type;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute("overrides")]
        public Item[] overrides;
        
        public setTCCConfigurationOverridesRequest() {
        }
        
        public setTCCConfigurationOverridesRequest(string sessioncookie, string useragent, string baseurl, string version, string type, Item[] overrides) {
            this.sessioncookie = sessioncookie;
            this.useragent = useragent;
            this.baseurl = baseurl;
            this.version = version;
            this.type = type;
            this.overrides = overrides;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setTCCConfigurationOverridesResponse", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopsession", IsWrapped=true)]
    internal class setTCCConfigurationOverridesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=0)]
        public string @return;
        
        public setTCCConfigurationOverridesResponse() {
        }
        
        public setTCCConfigurationOverridesResponse(string @return) {
            this.@return = @return;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="adminSearchStart", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopsession", IsWrapped=true)]
    internal class adminSearchStartRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=0)]
        public string sessioncookie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=1)]
        public string searchspec;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("desattrs")]
        public string[] desattrs;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=3)]
        public int noofresults;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=4)]
        public string searchtype;
        
        public adminSearchStartRequest() {
        }
        
        public adminSearchStartRequest(string sessioncookie, string searchspec, string[] desattrs, int noofresults, string searchtype) {
            this.sessioncookie = sessioncookie;
            this.searchspec = searchspec;
            this.desattrs = desattrs;
            this.noofresults = noofresults;
            this.searchtype = searchtype;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="adminSearchStartResponse", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopsession", IsWrapped=true)]
    internal class adminSearchStartResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=0)]
        public string @return;
        
        public adminSearchStartResponse() {
        }
        
        public adminSearchStartResponse(string @return) {
            this.@return = @return;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="clientInit", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopsession", IsWrapped=true)]
    internal class clientInitRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=0)]
        public string sessioncookie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("capabilities")]
        public Item[] capabilities;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("devices")]
        public string[] devices;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=3)]
        public int port;
        
        public clientInitRequest() {
        }
        
        public clientInitRequest(string sessioncookie, Item[] capabilities, string[] devices, int port) {
            this.sessioncookie = sessioncookie;
            this.capabilities = capabilities;
            this.devices = devices;
            this.port = port;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="clientInitResponse", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopsession", IsWrapped=true)]
    internal class clientInitResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=0)]
        public string @return;
        
        public clientInitResponse() {
        }
        
        public clientInitResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateClientCapabilities", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopsession", IsWrapped=true)]
    internal class updateClientCapabilitiesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=0)]
        public string sessioncookie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("capabilities")]
        public Item[] capabilities;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("devices")]
        public string[] devices;
        
        public updateClientCapabilitiesRequest() {
        }
        
        public updateClientCapabilitiesRequest(string sessioncookie, Item[] capabilities, string[] devices) {
            this.sessioncookie = sessioncookie;
            this.capabilities = capabilities;
            this.devices = devices;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="updateClientCapabilitiesResponse", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopsession", IsWrapped=true)]
    internal class updateClientCapabilitiesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", Order=0)]
        public string @return;
        
        public updateClientCapabilitiesResponse() {
        }
        
        public updateClientCapabilitiesResponse(string @return) {
            this.@return = @return;
        }
    }
}
