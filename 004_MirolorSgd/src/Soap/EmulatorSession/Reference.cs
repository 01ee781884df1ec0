namespace Mirolor.Sgd.Soap.EmulatorSession {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="endSessions", WrapperNamespace="http://sgd.sun.com/webservices/document/emulatorsession", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class endSessionsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=0)]
        public string sessioncookie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("emsessionids")]
        public string[] emsessionids;
        
        public endSessionsRequest() {
        }

        public endSessionsRequest(string sessioncookie, string[] emsessionids) {
            this.sessioncookie = sessioncookie;
            this.emsessionids = emsessionids;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="endSessionsResponse", WrapperNamespace="http://sgd.sun.com/webservices/document/emulatorsession", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class endSessionsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=0)]
        public string @return;
        
        public endSessionsResponse() {
        }
        
        public endSessionsResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="lookupSessions", WrapperNamespace="http://sgd.sun.com/webservices/document/emulatorsession", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class lookupSessionsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=0)]
        public string sessioncookie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("emsessionids")]
        public string[] emsessionids;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("desattrs")]
        public string[] desattrs;
        
        public lookupSessionsRequest() {
        }

        public lookupSessionsRequest(string sessioncookie, string[] emsessionids, string[] desattrs) {
            this.sessioncookie = sessioncookie;
            this.emsessionids = emsessionids;
            this.desattrs = desattrs;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="lookupSessionsResponse", WrapperNamespace="http://sgd.sun.com/webservices/document/emulatorsession", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class lookupSessionsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=0)]
        public string @return;
        
        public lookupSessionsResponse() {
        }
        
        public lookupSessionsResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sgd.sun.com/webservices/param")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class Item {
        
        private string keyField;
        
        private object valueField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public object value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        public Item() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="openPE", WrapperNamespace="http://sgd.sun.com/webservices/document/emulatorsession", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class openPERequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=0)]
        public string sessioncookie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=1)]
        public string appname;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("options")]
        public Item[] options;
        
        public openPERequest() {
        }

        public openPERequest(string sessioncookie, string appname, Item[] options) {
            this.sessioncookie = sessioncookie;
            this.appname = appname;
            this.options = options;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="openPEResponse", WrapperNamespace="http://sgd.sun.com/webservices/document/emulatorsession", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class openPEResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=0)]
        public string @return;
        
        public openPEResponse() {
        }
        
        public openPEResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="openXPE", WrapperNamespace="http://sgd.sun.com/webservices/document/emulatorsession", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class openXPERequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=0)]
        public string sessioncookie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=1)]
        public string appname;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("options")]
        public Item[] options;
        
        public openXPERequest() {
        }

        public openXPERequest(string sessioncookie, string appname, Item[] options) {
            this.sessioncookie = sessioncookie;
            this.appname = appname;
            this.options = options;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="openXPEResponse", WrapperNamespace="http://sgd.sun.com/webservices/document/emulatorsession", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class openXPEResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=0)]
        public string @return;
        
        public openXPEResponse() {
        }
        
        public openXPEResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="search", WrapperNamespace="http://sgd.sun.com/webservices/document/emulatorsession", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class searchRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=0)]
        public string sessioncookie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=1)]
        public string searchspec;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("desattrs")]
        public string[] desattrs;
        
        public searchRequest() {
        }

        public searchRequest(string sessioncookie, string searchspec, string[] desattrs) {
            this.sessioncookie = sessioncookie;
            this.searchspec = searchspec;
            this.desattrs = desattrs;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="searchResponse", WrapperNamespace="http://sgd.sun.com/webservices/document/emulatorsession", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class searchResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=0)]
        public string @return;
        
        public searchResponse() {
        }
        
        public searchResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="startSession", WrapperNamespace="http://sgd.sun.com/webservices/document/emulatorsession", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class startSessionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=0)]
        public string sessioncookie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=1)]
        public string appname;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("options")]
        public Item[] options;
        
        public startSessionRequest() {
        }

        public startSessionRequest(string sessioncookie, string appname, Item[] options) {
            this.sessioncookie = sessioncookie;
            this.appname = appname;
            this.options = options;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="startSessionResponse", WrapperNamespace="http://sgd.sun.com/webservices/document/emulatorsession", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class startSessionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=0)]
        public string @return;
        
        public startSessionResponse() {
        }
        
        public startSessionResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="startSessionInPlace", WrapperNamespace="http://sgd.sun.com/webservices/document/emulatorsession", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class startSessionInPlaceRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=0)]
        public string sessioncookie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=1)]
        public string appname;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=2)]
        public string launchid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute("options")]
        public Item[] options;
        
        public startSessionInPlaceRequest() {
        }

        public startSessionInPlaceRequest(string sessioncookie, string appname, string launchid, Item[] options) {
            this.sessioncookie = sessioncookie;
            this.appname = appname;
            this.launchid = launchid;
            this.options = options;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="startSessionInPlaceResponse", WrapperNamespace="http://sgd.sun.com/webservices/document/emulatorsession", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class startSessionInPlaceResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=0)]
        public string @return;
        
        public startSessionInPlaceResponse() {
        }
        
        public startSessionInPlaceResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="adminSearchStart", WrapperNamespace="http://sgd.sun.com/webservices/document/emulatorsession", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class adminSearchStartRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=0)]
        public string sessioncookie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=1)]
        public string searchspec;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("desattrs")]
        public string[] desattrs;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=3)]
        public int noofresults;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", Order=4)]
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
}
