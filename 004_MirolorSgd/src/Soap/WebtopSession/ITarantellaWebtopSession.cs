namespace Mirolor.Sgd.Soap.WebtopSession {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://sgd.sun.com/webservices/document/webtopsession", ConfigurationName="Mirolor.Sgd.Soap.WebtopSession.ITarantellaWebtopSession")]
    internal interface ITarantellaWebtopSession {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/adminEndSession", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string adminEndSession(string sessioncookie, string sessionid, bool logout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/adminEndSession", ReplyAction="*")]
        System.Threading.Tasks.Task<string> adminEndSessionAsync(string sessioncookie, string sessionid, bool logout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/adminEndSessions", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        adminEndSessionsResponse adminEndSessions(adminEndSessionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/adminEndSessions", ReplyAction="*")]
        System.Threading.Tasks.Task<adminEndSessionsResponse> adminEndSessionsAsync(adminEndSessionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/adminLookupSession", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        adminLookupSessionResponse adminLookupSession(adminLookupSessionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/adminLookupSession", ReplyAction="*")]
        System.Threading.Tasks.Task<adminLookupSessionResponse> adminLookupSessionAsync(adminLookupSessionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/adminSearchSession", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        adminSearchSessionResponse adminSearchSession(adminSearchSessionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/adminSearchSession", ReplyAction="*")]
        System.Threading.Tasks.Task<adminSearchSessionResponse> adminSearchSessionAsync(adminSearchSessionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/associateTCC", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string associateTCC(string sessioncookie, string viewid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/associateTCC", ReplyAction="*")]
        System.Threading.Tasks.Task<string> associateTCCAsync(string sessioncookie, string viewid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/authenticate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string authenticate(string user, string passwd, string clientid, string locale);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/authenticate", ReplyAction="*")]
        System.Threading.Tasks.Task<string> authenticateAsync(string user, string passwd, string clientid, string locale);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/authenticateExt", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        authenticateExtResponse authenticateExt(authenticateExtRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/authenticateExt", ReplyAction="*")]
        System.Threading.Tasks.Task<authenticateExtResponse> authenticateExtAsync(authenticateExtRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/authenticateWithSignedData", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        authenticateWithSignedDataResponse authenticateWithSignedData(authenticateWithSignedDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/authenticateWithSignedData", ReplyAction="*")]
        System.Threading.Tasks.Task<authenticateWithSignedDataResponse> authenticateWithSignedDataAsync(authenticateWithSignedDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/createView", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string createView(string sessioncookie, bool endview);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/createView", ReplyAction="*")]
        System.Threading.Tasks.Task<string> createViewAsync(string sessioncookie, bool endview);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/endMultiViewSession", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string endMultiViewSession(string sessioncookie);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/endMultiViewSession", ReplyAction="*")]
        System.Threading.Tasks.Task<string> endMultiViewSessionAsync(string sessioncookie);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/endSession", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string endSession(string sessioncookie, bool logout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/endSession", ReplyAction="*")]
        System.Threading.Tasks.Task<string> endSessionAsync(string sessioncookie, bool logout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/lookupSession", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        lookupSessionResponse lookupSession(lookupSessionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/lookupSession", ReplyAction="*")]
        System.Threading.Tasks.Task<lookupSessionResponse> lookupSessionAsync(lookupSessionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/modifySession", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        modifySessionResponse modifySession(modifySessionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/modifySession", ReplyAction="*")]
        System.Threading.Tasks.Task<modifySessionResponse> modifySessionAsync(modifySessionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/modifySessionWithSignedData", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        modifySessionWithSignedDataResponse modifySessionWithSignedData(modifySessionWithSignedDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/modifySessionWithSignedData", ReplyAction="*")]
        System.Threading.Tasks.Task<modifySessionWithSignedDataResponse> modifySessionWithSignedDataAsync(modifySessionWithSignedDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/refreshClientInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string refreshClientInfo(string sessioncookie);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/refreshClientInfo", ReplyAction="*")]
        System.Threading.Tasks.Task<string> refreshClientInfoAsync(string sessioncookie);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/refreshClientInfoEx", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        refreshClientInfoExResponse refreshClientInfoEx(refreshClientInfoExRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/refreshClientInfoEx", ReplyAction="*")]
        System.Threading.Tasks.Task<refreshClientInfoExResponse> refreshClientInfoExAsync(refreshClientInfoExRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/restart", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string restart(string sessioncookie, string token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/restart", ReplyAction="*")]
        System.Threading.Tasks.Task<string> restartAsync(string sessioncookie, string token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/setTCCConfiguration", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string setTCCConfiguration(string sessioncookie, string useragent, string baseurl, string version, string type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/setTCCConfiguration", ReplyAction="*")]
        System.Threading.Tasks.Task<string> setTCCConfigurationAsync(string sessioncookie, string useragent, string baseurl, string version, string type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/setTCCConfigurationOverrides", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        setTCCConfigurationOverridesResponse setTCCConfigurationOverrides(setTCCConfigurationOverridesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/setTCCConfigurationOverrides", ReplyAction="*")]
        System.Threading.Tasks.Task<setTCCConfigurationOverridesResponse> setTCCConfigurationOverridesAsync(setTCCConfigurationOverridesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/startTCC", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string startTCC(string sessioncookie, string helperid, string url, string target);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/startTCC", ReplyAction="*")]
        System.Threading.Tasks.Task<string> startTCCAsync(string sessioncookie, string helperid, string url, string target);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/adminGetSessionPEInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string adminGetSessionPEInfo(string sessioncookie, string sessionid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/adminGetSessionPEInfo", ReplyAction="*")]
        System.Threading.Tasks.Task<string> adminGetSessionPEInfoAsync(string sessioncookie, string sessionid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/getSessionToken", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string getSessionToken(string sessioncookie);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/getSessionToken", ReplyAction="*")]
        System.Threading.Tasks.Task<string> getSessionTokenAsync(string sessioncookie);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/getSessionCookie", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string getSessionCookie(string sessiontoken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/getSessionCookie", ReplyAction="*")]
        System.Threading.Tasks.Task<string> getSessionCookieAsync(string sessiontoken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/adminCount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string adminCount(string sessioncookie, string searchspec);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/adminCount", ReplyAction="*")]
        System.Threading.Tasks.Task<string> adminCountAsync(string sessioncookie, string searchspec);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/adminSearchStart", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        adminSearchStartResponse adminSearchStart(adminSearchStartRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/adminSearchStart", ReplyAction="*")]
        System.Threading.Tasks.Task<adminSearchStartResponse> adminSearchStartAsync(adminSearchStartRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/adminSearchNext", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string adminSearchNext(string sessioncookie, string searchid, int noofresults);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/adminSearchNext", ReplyAction="*")]
        System.Threading.Tasks.Task<string> adminSearchNextAsync(string sessioncookie, string searchid, int noofresults);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/adminSearchEnd", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string adminSearchEnd(string sessioncookie, string searchid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/adminSearchEnd", ReplyAction="*")]
        System.Threading.Tasks.Task<string> adminSearchEndAsync(string sessioncookie, string searchid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/openCPE", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string openCPE(string sessioncookie, string channeltype);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/openCPE", ReplyAction="*")]
        System.Threading.Tasks.Task<string> openCPEAsync(string sessioncookie, string channeltype);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/clientInit", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        clientInitResponse clientInit(clientInitRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/clientInit", ReplyAction="*")]
        System.Threading.Tasks.Task<clientInitResponse> clientInitAsync(clientInitRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/updateClientCapabilities", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        updateClientCapabilitiesResponse updateClientCapabilities(updateClientCapabilitiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/webtopsession/updateClientCapabilities", ReplyAction="*")]
        System.Threading.Tasks.Task<updateClientCapabilitiesResponse> updateClientCapabilitiesAsync(updateClientCapabilitiesRequest request);
    }
}
