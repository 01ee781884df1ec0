namespace Mirolor.Sgd.Soap.WebtopContent {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="searchWebtopContent", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopcontent", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class searchWebtopContentRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopcontent", Order=0)]
        public string sessioncookie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopcontent", Order=1)]
        public string searchspec;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopcontent", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("desattrs")]
        public string[] desattrs;
        
        public searchWebtopContentRequest() {
        }
        
        public searchWebtopContentRequest(string sessioncookie, string searchspec, string[] desattrs) {
            this.sessioncookie = sessioncookie;
            this.searchspec = searchspec;
            this.desattrs = desattrs;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="searchWebtopContentResponse", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopcontent", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class searchWebtopContentResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopcontent", Order=0)]
        public string @return;
        
        public searchWebtopContentResponse() {
        }
        
        public searchWebtopContentResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="searchWebtopContentHierarchy", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopcontent", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class searchWebtopContentHierarchyRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopcontent", Order=0)]
        public string sessioncookie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopcontent", Order=1)]
        public string searchspec;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopcontent", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("desattrs")]
        public string[] desattrs;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopcontent", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute("groups")]
        public string[] groups;
        
        public searchWebtopContentHierarchyRequest() {
        }
        
        public searchWebtopContentHierarchyRequest(string sessioncookie, string searchspec, string[] desattrs, string[] groups) {
            this.sessioncookie = sessioncookie;
            this.searchspec = searchspec;
            this.desattrs = desattrs;
            this.groups = groups;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="searchWebtopContentHierarchyResponse", WrapperNamespace="http://sgd.sun.com/webservices/document/webtopcontent", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal partial class searchWebtopContentHierarchyResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopcontent", Order=0)]
        public string @return;
        
        public searchWebtopContentHierarchyResponse() {
        }
        
        public searchWebtopContentHierarchyResponse(string @return) {
            this.@return = @return;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    internal partial class TarantellaWebtopContentClient : System.ServiceModel.ClientBase<ITarantellaWebtopContent>, ITarantellaWebtopContent {
        
        /// <summary>
        /// Implement this partial method to configure the service endpoint.
        /// </summary>
        /// <param name="serviceEndpoint">The endpoint to configure</param>
        /// <param name="clientCredentials">The client credentials</param>
        static partial void ConfigureEndpoint(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint, System.ServiceModel.Description.ClientCredentials clientCredentials);
        
        public TarantellaWebtopContentClient() : 
                base(TarantellaWebtopContentClient.GetDefaultBinding(), TarantellaWebtopContentClient.GetDefaultEndpointAddress()) {
            this.Endpoint.Name = EndpointConfiguration.webtopcontent.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        public TarantellaWebtopContentClient(EndpointConfiguration endpointConfiguration) : 
                base(TarantellaWebtopContentClient.GetBindingForEndpoint(endpointConfiguration), TarantellaWebtopContentClient.GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        public TarantellaWebtopContentClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(TarantellaWebtopContentClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        public TarantellaWebtopContentClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(TarantellaWebtopContentClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        public TarantellaWebtopContentClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        lookupWebtopItemsResponse ITarantellaWebtopContent.lookupWebtopItems(lookupWebtopItemsRequest request) {
            return base.Channel.lookupWebtopItems(request);
        }
        
        public string lookupWebtopItems(string sessioncookie, string[] objectnames, string[] desattrs) {
            lookupWebtopItemsRequest inValue = new lookupWebtopItemsRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.objectnames = objectnames;
            inValue.desattrs = desattrs;
            lookupWebtopItemsResponse retVal = ((ITarantellaWebtopContent)(this)).lookupWebtopItems(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<lookupWebtopItemsResponse> ITarantellaWebtopContent.lookupWebtopItemsAsync(lookupWebtopItemsRequest request) {
            return base.Channel.lookupWebtopItemsAsync(request);
        }
        
        public System.Threading.Tasks.Task<lookupWebtopItemsResponse> lookupWebtopItemsAsync(string sessioncookie, string[] objectnames, string[] desattrs) {
            lookupWebtopItemsRequest inValue = new lookupWebtopItemsRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.objectnames = objectnames;
            inValue.desattrs = desattrs;
            return ((ITarantellaWebtopContent)(this)).lookupWebtopItemsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        searchWebtopContentResponse ITarantellaWebtopContent.searchWebtopContent(searchWebtopContentRequest request) {
            return base.Channel.searchWebtopContent(request);
        }
        
        public string searchWebtopContent(string sessioncookie, string searchspec, string[] desattrs) {
            searchWebtopContentRequest inValue = new searchWebtopContentRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.searchspec = searchspec;
            inValue.desattrs = desattrs;
            searchWebtopContentResponse retVal = ((ITarantellaWebtopContent)(this)).searchWebtopContent(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<searchWebtopContentResponse> ITarantellaWebtopContent.searchWebtopContentAsync(searchWebtopContentRequest request) {
            return base.Channel.searchWebtopContentAsync(request);
        }
        
        public System.Threading.Tasks.Task<searchWebtopContentResponse> searchWebtopContentAsync(string sessioncookie, string searchspec, string[] desattrs) {
            searchWebtopContentRequest inValue = new searchWebtopContentRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.searchspec = searchspec;
            inValue.desattrs = desattrs;
            return ((ITarantellaWebtopContent)(this)).searchWebtopContentAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        searchWebtopContentHierarchyResponse ITarantellaWebtopContent.searchWebtopContentHierarchy(searchWebtopContentHierarchyRequest request) {
            return base.Channel.searchWebtopContentHierarchy(request);
        }
        
        public string searchWebtopContentHierarchy(string sessioncookie, string searchspec, string[] desattrs, string[] groups) {
            searchWebtopContentHierarchyRequest inValue = new searchWebtopContentHierarchyRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.searchspec = searchspec;
            inValue.desattrs = desattrs;
            inValue.groups = groups;
            searchWebtopContentHierarchyResponse retVal = ((ITarantellaWebtopContent)(this)).searchWebtopContentHierarchy(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<searchWebtopContentHierarchyResponse> ITarantellaWebtopContent.searchWebtopContentHierarchyAsync(searchWebtopContentHierarchyRequest request) {
            return base.Channel.searchWebtopContentHierarchyAsync(request);
        }
        
        public System.Threading.Tasks.Task<searchWebtopContentHierarchyResponse> searchWebtopContentHierarchyAsync(string sessioncookie, string searchspec, string[] desattrs, string[] groups) {
            searchWebtopContentHierarchyRequest inValue = new searchWebtopContentHierarchyRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.searchspec = searchspec;
            inValue.desattrs = desattrs;
            inValue.groups = groups;
            return ((ITarantellaWebtopContent)(this)).searchWebtopContentHierarchyAsync(inValue);
        }

        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }

        public virtual System.Threading.Tasks.Task CloseAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginClose(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndClose));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.webtopcontent)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = 2147483647;
                result.AllowCookies = true;
                result.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.Transport;
                return result;
            }
            throw new System.InvalidOperationException(string.Format("L\'endpoint denominato \'{0}\' non è stato trovato.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.webtopcontent)) {
                return new System.ServiceModel.EndpointAddress("https://webtop.example/axis/services/document/webtopcontent");
            }
            throw new System.InvalidOperationException(string.Format("L\'endpoint denominato \'{0}\' non è stato trovato.", endpointConfiguration));
        }
        
        private static System.ServiceModel.Channels.Binding GetDefaultBinding() {
            return TarantellaWebtopContentClient.GetBindingForEndpoint(EndpointConfiguration.webtopcontent);
        }
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
            return TarantellaWebtopContentClient.GetEndpointAddress(EndpointConfiguration.webtopcontent);
        }
        
        public enum EndpointConfiguration {
            
            webtopcontent,
        }
    }
}
