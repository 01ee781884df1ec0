namespace Mirolor.Sgd.Soap.EmulatorSession {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://sgd.sun.com/webservices/document/emulatorsession", ConfigurationName="Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession")]
    internal interface ITarantellaEmulatorSession {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/endSession", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string endSession(string sessioncookie, string emsessionid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/endSession", ReplyAction="*")]
        System.Threading.Tasks.Task<string> endSessionAsync(string sessioncookie, string emsessionid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/endSessions", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        endSessionsResponse endSessions(endSessionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/endSessions", ReplyAction="*")]
        System.Threading.Tasks.Task<endSessionsResponse> endSessionsAsync(endSessionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/lookupSessions", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        lookupSessionsResponse lookupSessions(lookupSessionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/lookupSessions", ReplyAction="*")]
        System.Threading.Tasks.Task<lookupSessionsResponse> lookupSessionsAsync(lookupSessionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/openPE", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        openPEResponse openPE(openPERequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/openPE", ReplyAction="*")]
        System.Threading.Tasks.Task<openPEResponse> openPEAsync(openPERequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/openXPE", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        openXPEResponse openXPE(openXPERequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/openXPE", ReplyAction="*")]
        System.Threading.Tasks.Task<openXPEResponse> openXPEAsync(openXPERequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/resumeSession", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string resumeSession(string sessioncookie, string emsessionid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/resumeSession", ReplyAction="*")]
        System.Threading.Tasks.Task<string> resumeSessionAsync(string sessioncookie, string emsessionid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/resumeSessionInPlace", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string resumeSessionInPlace(string sessioncookie, string emsessionid, string launchid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/resumeSessionInPlace", ReplyAction="*")]
        System.Threading.Tasks.Task<string> resumeSessionInPlaceAsync(string sessioncookie, string emsessionid, string launchid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/search", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        searchResponse search(searchRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/search", ReplyAction="*")]
        System.Threading.Tasks.Task<searchResponse> searchAsync(searchRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/startSession", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        startSessionResponse startSession(startSessionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/startSession", ReplyAction="*")]
        System.Threading.Tasks.Task<startSessionResponse> startSessionAsync(startSessionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/startSessionInPlace", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        startSessionInPlaceResponse startSessionInPlace(startSessionInPlaceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/startSessionInPlace", ReplyAction="*")]
        System.Threading.Tasks.Task<startSessionInPlaceResponse> startSessionInPlaceAsync(startSessionInPlaceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/suspendSession", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string suspendSession(string sessioncookie, string emsessionid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/suspendSession", ReplyAction="*")]
        System.Threading.Tasks.Task<string> suspendSessionAsync(string sessioncookie, string emsessionid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/adminCount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string adminCount(string sessioncookie, string searchspec);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/adminCount", ReplyAction="*")]
        System.Threading.Tasks.Task<string> adminCountAsync(string sessioncookie, string searchspec);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/adminSearchStart", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        adminSearchStartResponse adminSearchStart(adminSearchStartRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/adminSearchStart", ReplyAction="*")]
        System.Threading.Tasks.Task<adminSearchStartResponse> adminSearchStartAsync(adminSearchStartRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/adminSearchNext", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string adminSearchNext(string sessioncookie, string searchid, int noofresults);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/adminSearchNext", ReplyAction="*")]
        System.Threading.Tasks.Task<string> adminSearchNextAsync(string sessioncookie, string searchid, int noofresults);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/adminSearchEnd", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        string adminSearchEnd(string sessioncookie, string searchid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sgd.sun.com/webservices/document/emulatorsession/adminSearchEnd", ReplyAction="*")]
        System.Threading.Tasks.Task<string> adminSearchEndAsync(string sessioncookie, string searchid);
    }
}
