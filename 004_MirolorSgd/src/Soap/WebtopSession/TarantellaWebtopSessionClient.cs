namespace Mirolor.Sgd.Soap.WebtopSession {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    internal partial class TarantellaWebtopSessionClient : System.ServiceModel.ClientBase<ITarantellaWebtopSession>, ITarantellaWebtopSession {
        /// <summary>
        /// Implement this partial method to configure the service endpoint.
        /// </summary>
        /// <param name="serviceEndpoint">The endpoint to configure</param>
        /// <param name="clientCredentials">The client credentials</param>
        static partial void ConfigureEndpoint(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint, System.ServiceModel.Description.ClientCredentials clientCredentials);
        
        public TarantellaWebtopSessionClient() : 
                base(TarantellaWebtopSessionClient.GetDefaultBinding(), TarantellaWebtopSessionClient.GetDefaultEndpointAddress()) {
            this.Endpoint.Name = EndpointConfiguration.webtopsession.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        public TarantellaWebtopSessionClient(EndpointConfiguration endpointConfiguration) : 
                base(TarantellaWebtopSessionClient.GetBindingForEndpoint(endpointConfiguration), TarantellaWebtopSessionClient.GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        public TarantellaWebtopSessionClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(TarantellaWebtopSessionClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        public TarantellaWebtopSessionClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(TarantellaWebtopSessionClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        public TarantellaWebtopSessionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string adminEndSession(string sessioncookie, string sessionid, bool logout) {
            return base.Channel.adminEndSession(sessioncookie, sessionid, logout);
        }
        
        public System.Threading.Tasks.Task<string> adminEndSessionAsync(string sessioncookie, string sessionid, bool logout) {
            return base.Channel.adminEndSessionAsync(sessioncookie, sessionid, logout);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        adminEndSessionsResponse Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.adminEndSessions(adminEndSessionsRequest request) {
            return base.Channel.adminEndSessions(request);
        }
        
        public string adminEndSessions(string sessioncookie, string[] sessionids, bool logout) {
            adminEndSessionsRequest inValue = new adminEndSessionsRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.sessionids = sessionids;
            inValue.logout = logout;
            adminEndSessionsResponse retVal = ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).adminEndSessions(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<adminEndSessionsResponse> Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.adminEndSessionsAsync(adminEndSessionsRequest request) {
            return base.Channel.adminEndSessionsAsync(request);
        }
        
        public System.Threading.Tasks.Task<adminEndSessionsResponse> adminEndSessionsAsync(string sessioncookie, string[] sessionids, bool logout) {
            adminEndSessionsRequest inValue = new adminEndSessionsRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.sessionids = sessionids;
            inValue.logout = logout;
            return ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).adminEndSessionsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        adminLookupSessionResponse Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.adminLookupSession(adminLookupSessionRequest request) {
            return base.Channel.adminLookupSession(request);
        }
        
        public string adminLookupSession(string sessioncookie, string sessionid, string[] desattrs) {
            adminLookupSessionRequest inValue = new adminLookupSessionRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.sessionid = sessionid;
            inValue.desattrs = desattrs;
            adminLookupSessionResponse retVal = ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).adminLookupSession(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<adminLookupSessionResponse> Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.adminLookupSessionAsync(adminLookupSessionRequest request) {
            return base.Channel.adminLookupSessionAsync(request);
        }
        
        public System.Threading.Tasks.Task<adminLookupSessionResponse> adminLookupSessionAsync(string sessioncookie, string sessionid, string[] desattrs) {
            adminLookupSessionRequest inValue = new adminLookupSessionRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.sessionid = sessionid;
            inValue.desattrs = desattrs;
            return ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).adminLookupSessionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        adminSearchSessionResponse Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.adminSearchSession(adminSearchSessionRequest request) {
            return base.Channel.adminSearchSession(request);
        }
        
        public string adminSearchSession(string sessioncookie, string searchspec, string[] desattrs) {
            adminSearchSessionRequest inValue = new adminSearchSessionRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.searchspec = searchspec;
            inValue.desattrs = desattrs;
            adminSearchSessionResponse retVal = ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).adminSearchSession(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<adminSearchSessionResponse> Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.adminSearchSessionAsync(adminSearchSessionRequest request) {
            return base.Channel.adminSearchSessionAsync(request);
        }
        
        public System.Threading.Tasks.Task<adminSearchSessionResponse> adminSearchSessionAsync(string sessioncookie, string searchspec, string[] desattrs) {
            adminSearchSessionRequest inValue = new adminSearchSessionRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.searchspec = searchspec;
            inValue.desattrs = desattrs;
            return ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).adminSearchSessionAsync(inValue);
        }
        
        public string associateTCC(string sessioncookie, string viewid) {
            return base.Channel.associateTCC(sessioncookie, viewid);
        }
        
        public System.Threading.Tasks.Task<string> associateTCCAsync(string sessioncookie, string viewid) {
            return base.Channel.associateTCCAsync(sessioncookie, viewid);
        }
        
        public string authenticate(string user, string passwd, string clientid, string locale) {
            return base.Channel.authenticate(user, passwd, clientid, locale);
        }
        
        public System.Threading.Tasks.Task<string> authenticateAsync(string user, string passwd, string clientid, string locale) {
            return base.Channel.authenticateAsync(user, passwd, clientid, locale);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        authenticateExtResponse Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.authenticateExt(authenticateExtRequest request) {
            return base.Channel.authenticateExt(request);
        }
        
        public string authenticateExt(string user, string passwd, string clientId, string locale, Item[] creds, Item[] feature) {
            authenticateExtRequest inValue = new authenticateExtRequest();
            inValue.user = user;
            inValue.passwd = passwd;
            inValue.clientId = clientId;
            inValue.locale = locale;
            inValue.creds = creds;
            inValue.feature = feature;
            authenticateExtResponse retVal = ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).authenticateExt(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<authenticateExtResponse> Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.authenticateExtAsync(authenticateExtRequest request) {
            return base.Channel.authenticateExtAsync(request);
        }
        
        public System.Threading.Tasks.Task<authenticateExtResponse> authenticateExtAsync(string user, string passwd, string clientId, string locale, Item[] creds, Item[] feature) {
            authenticateExtRequest inValue = new authenticateExtRequest();
            inValue.user = user;
            inValue.passwd = passwd;
            inValue.clientId = clientId;
            inValue.locale = locale;
            inValue.creds = creds;
            inValue.feature = feature;
            return ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).authenticateExtAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        authenticateWithSignedDataResponse Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.authenticateWithSignedData(authenticateWithSignedDataRequest request) {
            return base.Channel.authenticateWithSignedData(request);
        }
        
        public string authenticateWithSignedData(string signeddata, Item[] signaturedata, string clientId, string locale) {
            authenticateWithSignedDataRequest inValue = new authenticateWithSignedDataRequest();
            inValue.signeddata = signeddata;
            inValue.signaturedata = signaturedata;
            inValue.clientId = clientId;
            inValue.locale = locale;
            authenticateWithSignedDataResponse retVal = ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).authenticateWithSignedData(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<authenticateWithSignedDataResponse> Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.authenticateWithSignedDataAsync(authenticateWithSignedDataRequest request) {
            return base.Channel.authenticateWithSignedDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<authenticateWithSignedDataResponse> authenticateWithSignedDataAsync(string signeddata, Item[] signaturedata, string clientId, string locale) {
            authenticateWithSignedDataRequest inValue = new authenticateWithSignedDataRequest();
            inValue.signeddata = signeddata;
            inValue.signaturedata = signaturedata;
            inValue.clientId = clientId;
            inValue.locale = locale;
            return ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).authenticateWithSignedDataAsync(inValue);
        }
        
        public string createView(string sessioncookie, bool endview) {
            return base.Channel.createView(sessioncookie, endview);
        }
        
        public System.Threading.Tasks.Task<string> createViewAsync(string sessioncookie, bool endview) {
            return base.Channel.createViewAsync(sessioncookie, endview);
        }
        
        public string endMultiViewSession(string sessioncookie) {
            return base.Channel.endMultiViewSession(sessioncookie);
        }
        
        public System.Threading.Tasks.Task<string> endMultiViewSessionAsync(string sessioncookie) {
            return base.Channel.endMultiViewSessionAsync(sessioncookie);
        }
        
        public string endSession(string sessioncookie, bool logout) {
            return base.Channel.endSession(sessioncookie, logout);
        }
        
        public System.Threading.Tasks.Task<string> endSessionAsync(string sessioncookie, bool logout) {
            return base.Channel.endSessionAsync(sessioncookie, logout);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        lookupSessionResponse Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.lookupSession(lookupSessionRequest request) {
            return base.Channel.lookupSession(request);
        }
        
        public string lookupSession(string sessioncookie, string[] desattrs) {
            lookupSessionRequest inValue = new lookupSessionRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.desattrs = desattrs;
            lookupSessionResponse retVal = ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).lookupSession(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<lookupSessionResponse> Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.lookupSessionAsync(lookupSessionRequest request) {
            return base.Channel.lookupSessionAsync(request);
        }
        
        public System.Threading.Tasks.Task<lookupSessionResponse> lookupSessionAsync(string sessioncookie, string[] desattrs) {
            lookupSessionRequest inValue = new lookupSessionRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.desattrs = desattrs;
            return ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).lookupSessionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        modifySessionResponse Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.modifySession(modifySessionRequest request) {
            return base.Channel.modifySession(request);
        }
        
        public string modifySession(string sessioncookie, Item[] data, string mode) {
            modifySessionRequest inValue = new modifySessionRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.data = data;
            inValue.mode = mode;
            modifySessionResponse retVal = ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).modifySession(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<modifySessionResponse> Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.modifySessionAsync(modifySessionRequest request) {
            return base.Channel.modifySessionAsync(request);
        }
        
        public System.Threading.Tasks.Task<modifySessionResponse> modifySessionAsync(string sessioncookie, Item[] data, string mode) {
            modifySessionRequest inValue = new modifySessionRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.data = data;
            inValue.mode = mode;
            return ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).modifySessionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        modifySessionWithSignedDataResponse Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.modifySessionWithSignedData(modifySessionWithSignedDataRequest request) {
            return base.Channel.modifySessionWithSignedData(request);
        }
        
        public string modifySessionWithSignedData(string sessioncookie, string signeddata, Item[] signaturedata, string mode) {
            modifySessionWithSignedDataRequest inValue = new modifySessionWithSignedDataRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.signeddata = signeddata;
            inValue.signaturedata = signaturedata;
            inValue.mode = mode;
            modifySessionWithSignedDataResponse retVal = ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).modifySessionWithSignedData(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<modifySessionWithSignedDataResponse> Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.modifySessionWithSignedDataAsync(modifySessionWithSignedDataRequest request) {
            return base.Channel.modifySessionWithSignedDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<modifySessionWithSignedDataResponse> modifySessionWithSignedDataAsync(string sessioncookie, string signeddata, Item[] signaturedata, string mode) {
            modifySessionWithSignedDataRequest inValue = new modifySessionWithSignedDataRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.signeddata = signeddata;
            inValue.signaturedata = signaturedata;
            inValue.mode = mode;
            return ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).modifySessionWithSignedDataAsync(inValue);
        }
        
        public string refreshClientInfo(string sessioncookie) {
            return base.Channel.refreshClientInfo(sessioncookie);
        }
        
        public System.Threading.Tasks.Task<string> refreshClientInfoAsync(string sessioncookie) {
            return base.Channel.refreshClientInfoAsync(sessioncookie);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        refreshClientInfoExResponse Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.refreshClientInfoEx(refreshClientInfoExRequest request) {
            return base.Channel.refreshClientInfoEx(request);
        }
        
        public string refreshClientInfoEx(string sessioncookie, string[] clientData) {
            refreshClientInfoExRequest inValue = new refreshClientInfoExRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.clientData = clientData;
            refreshClientInfoExResponse retVal = ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).refreshClientInfoEx(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<refreshClientInfoExResponse> Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.refreshClientInfoExAsync(refreshClientInfoExRequest request) {
            return base.Channel.refreshClientInfoExAsync(request);
        }
        
        public System.Threading.Tasks.Task<refreshClientInfoExResponse> refreshClientInfoExAsync(string sessioncookie, string[] clientData) {
            refreshClientInfoExRequest inValue = new refreshClientInfoExRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.clientData = clientData;
            return ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).refreshClientInfoExAsync(inValue);
        }
        
        public string restart(string sessioncookie, string token) {
            return base.Channel.restart(sessioncookie, token);
        }
        
        public System.Threading.Tasks.Task<string> restartAsync(string sessioncookie, string token) {
            return base.Channel.restartAsync(sessioncookie, token);
        }
        
        public string setTCCConfiguration(string sessioncookie, string useragent, string baseurl, string version, string type) {
            return base.Channel.setTCCConfiguration(sessioncookie, useragent, baseurl, version, type);
        }
        
        public System.Threading.Tasks.Task<string> setTCCConfigurationAsync(string sessioncookie, string useragent, string baseurl, string version, string type) {
            return base.Channel.setTCCConfigurationAsync(sessioncookie, useragent, baseurl, version, type);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setTCCConfigurationOverridesResponse Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.setTCCConfigurationOverrides(setTCCConfigurationOverridesRequest request) {
            return base.Channel.setTCCConfigurationOverrides(request);
        }
        
        public string setTCCConfigurationOverrides(string sessioncookie, string useragent, string baseurl, string version, string type, Item[] overrides) {
            setTCCConfigurationOverridesRequest inValue = new setTCCConfigurationOverridesRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.useragent = useragent;
            inValue.baseurl = baseurl;
            inValue.version = version;
            inValue.type = type;
            inValue.overrides = overrides;
            setTCCConfigurationOverridesResponse retVal = ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).setTCCConfigurationOverrides(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<setTCCConfigurationOverridesResponse> Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.setTCCConfigurationOverridesAsync(setTCCConfigurationOverridesRequest request) {
            return base.Channel.setTCCConfigurationOverridesAsync(request);
        }
        
        public System.Threading.Tasks.Task<setTCCConfigurationOverridesResponse> setTCCConfigurationOverridesAsync(string sessioncookie, string useragent, string baseurl, string version, string type, Item[] overrides) {
            setTCCConfigurationOverridesRequest inValue = new setTCCConfigurationOverridesRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.useragent = useragent;
            inValue.baseurl = baseurl;
            inValue.version = version;
            inValue.type = type;
            inValue.overrides = overrides;
            return ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).setTCCConfigurationOverridesAsync(inValue);
        }
        
        public string startTCC(string sessioncookie, string helperid, string url, string target) {
            return base.Channel.startTCC(sessioncookie, helperid, url, target);
        }
        
        public System.Threading.Tasks.Task<string> startTCCAsync(string sessioncookie, string helperid, string url, string target) {
            return base.Channel.startTCCAsync(sessioncookie, helperid, url, target);
        }
        
        public string adminGetSessionPEInfo(string sessioncookie, string sessionid) {
            return base.Channel.adminGetSessionPEInfo(sessioncookie, sessionid);
        }
        
        public System.Threading.Tasks.Task<string> adminGetSessionPEInfoAsync(string sessioncookie, string sessionid) {
            return base.Channel.adminGetSessionPEInfoAsync(sessioncookie, sessionid);
        }
        
        public string getSessionToken(string sessioncookie) {
            return base.Channel.getSessionToken(sessioncookie);
        }
        
        public System.Threading.Tasks.Task<string> getSessionTokenAsync(string sessioncookie) {
            return base.Channel.getSessionTokenAsync(sessioncookie);
        }
        
        public string getSessionCookie(string sessiontoken) {
            return base.Channel.getSessionCookie(sessiontoken);
        }
        
        public System.Threading.Tasks.Task<string> getSessionCookieAsync(string sessiontoken) {
            return base.Channel.getSessionCookieAsync(sessiontoken);
        }
        
        public string adminCount(string sessioncookie, string searchspec) {
            return base.Channel.adminCount(sessioncookie, searchspec);
        }
        
        public System.Threading.Tasks.Task<string> adminCountAsync(string sessioncookie, string searchspec) {
            return base.Channel.adminCountAsync(sessioncookie, searchspec);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        adminSearchStartResponse Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.adminSearchStart(adminSearchStartRequest request) {
            return base.Channel.adminSearchStart(request);
        }
        
        public string adminSearchStart(string sessioncookie, string searchspec, string[] desattrs, int noofresults, string searchtype) {
            adminSearchStartRequest inValue = new adminSearchStartRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.searchspec = searchspec;
            inValue.desattrs = desattrs;
            inValue.noofresults = noofresults;
            inValue.searchtype = searchtype;
            adminSearchStartResponse retVal = ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).adminSearchStart(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<adminSearchStartResponse> Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.adminSearchStartAsync(adminSearchStartRequest request) {
            return base.Channel.adminSearchStartAsync(request);
        }
        
        public System.Threading.Tasks.Task<adminSearchStartResponse> adminSearchStartAsync(string sessioncookie, string searchspec, string[] desattrs, int noofresults, string searchtype) {
            adminSearchStartRequest inValue = new adminSearchStartRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.searchspec = searchspec;
            inValue.desattrs = desattrs;
            inValue.noofresults = noofresults;
            inValue.searchtype = searchtype;
            return ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).adminSearchStartAsync(inValue);
        }
        
        public string adminSearchNext(string sessioncookie, string searchid, int noofresults) {
            return base.Channel.adminSearchNext(sessioncookie, searchid, noofresults);
        }
        
        public System.Threading.Tasks.Task<string> adminSearchNextAsync(string sessioncookie, string searchid, int noofresults) {
            return base.Channel.adminSearchNextAsync(sessioncookie, searchid, noofresults);
        }
        
        public string adminSearchEnd(string sessioncookie, string searchid) {
            return base.Channel.adminSearchEnd(sessioncookie, searchid);
        }
        
        public System.Threading.Tasks.Task<string> adminSearchEndAsync(string sessioncookie, string searchid) {
            return base.Channel.adminSearchEndAsync(sessioncookie, searchid);
        }
        
        public string openCPE(string sessioncookie, string channeltype) {
            return base.Channel.openCPE(sessioncookie, channeltype);
        }
        
        public System.Threading.Tasks.Task<string> openCPEAsync(string sessioncookie, string channeltype) {
            return base.Channel.openCPEAsync(sessioncookie, channeltype);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        clientInitResponse Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.clientInit(clientInitRequest request) {
            return base.Channel.clientInit(request);
        }
        
        public string clientInit(string sessioncookie, Item[] capabilities, string[] devices, int port) {
            clientInitRequest inValue = new clientInitRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.capabilities = capabilities;
            inValue.devices = devices;
            inValue.port = port;
            clientInitResponse retVal = ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).clientInit(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<clientInitResponse> Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.clientInitAsync(clientInitRequest request) {
            return base.Channel.clientInitAsync(request);
        }
        
        public System.Threading.Tasks.Task<clientInitResponse> clientInitAsync(string sessioncookie, Item[] capabilities, string[] devices, int port) {
            clientInitRequest inValue = new clientInitRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.capabilities = capabilities;
            inValue.devices = devices;
            inValue.port = port;
            return ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).clientInitAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        updateClientCapabilitiesResponse Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.updateClientCapabilities(updateClientCapabilitiesRequest request) {
            return base.Channel.updateClientCapabilities(request);
        }
        
        public string updateClientCapabilities(string sessioncookie, Item[] capabilities, string[] devices) {
            updateClientCapabilitiesRequest inValue = new updateClientCapabilitiesRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.capabilities = capabilities;
            inValue.devices = devices;
            updateClientCapabilitiesResponse retVal = ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).updateClientCapabilities(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<updateClientCapabilitiesResponse> Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession.updateClientCapabilitiesAsync(updateClientCapabilitiesRequest request) {
            return base.Channel.updateClientCapabilitiesAsync(request);
        }
        
        public System.Threading.Tasks.Task<updateClientCapabilitiesResponse> updateClientCapabilitiesAsync(string sessioncookie, Item[] capabilities, string[] devices) {
            updateClientCapabilitiesRequest inValue = new updateClientCapabilitiesRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.capabilities = capabilities;
            inValue.devices = devices;
            return ((Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession)(this)).updateClientCapabilitiesAsync(inValue);
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        public virtual System.Threading.Tasks.Task CloseAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginClose(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndClose));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.webtopsession)) {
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
            if ((endpointConfiguration == EndpointConfiguration.webtopsession)) {
                return new System.ServiceModel.EndpointAddress("https://webtop-server.example/axis/services/document/webtopsession");
            }
            throw new System.InvalidOperationException(string.Format("L\'endpoint denominato \'{0}\' non è stato trovato.", endpointConfiguration));
        }
        
        private static System.ServiceModel.Channels.Binding GetDefaultBinding() {
            return TarantellaWebtopSessionClient.GetBindingForEndpoint(EndpointConfiguration.webtopsession);
        }
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
            return TarantellaWebtopSessionClient.GetEndpointAddress(EndpointConfiguration.webtopsession);
        }
        
        public enum EndpointConfiguration {
            
            webtopsession,
        }
    }
}
