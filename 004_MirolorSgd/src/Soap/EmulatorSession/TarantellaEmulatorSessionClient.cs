namespace Mirolor.Sgd.Soap.EmulatorSession
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName = "adminSearchStartResponse", WrapperNamespace = "http://sgd.sun.com/webservices/document/emulatorsession", IsWrapped = true)]
    internal class adminSearchStartResponse
    {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://sgd.sun.com/webservices/document/emulatorsession", Order = 0)]
        public string @return;

        public adminSearchStartResponse()
        {
        }

        public adminSearchStartResponse(string @return)
        {
            this.@return = @return;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal class TarantellaEmulatorSessionClient : System.ServiceModel.ClientBase<Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession>, Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession
    {

        public enum EndpointConfiguration
        {

            emulatorsession,
        }

        public TarantellaEmulatorSessionClient() :
                base(TarantellaEmulatorSessionClient.GetDefaultBinding(), TarantellaEmulatorSessionClient.GetDefaultEndpointAddress())
        {
            this.Endpoint.Name = EndpointConfiguration.emulatorsession.ToString();
        }

       

        public TarantellaEmulatorSessionClient(EndpointConfiguration endpointConfiguration) :
                base(TarantellaEmulatorSessionClient.GetBindingForEndpoint(endpointConfiguration), TarantellaEmulatorSessionClient.GetEndpointAddress(endpointConfiguration))
        {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }

        public TarantellaEmulatorSessionClient(EndpointConfiguration endpointConfiguration, string remoteAddress) :
                base(TarantellaEmulatorSessionClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress))
        {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }

        public TarantellaEmulatorSessionClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) :
                base(TarantellaEmulatorSessionClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress)
        {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }

        public TarantellaEmulatorSessionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public string endSession(string sessioncookie, string emsessionid)
        {
            return base.Channel.endSession(sessioncookie, emsessionid);
        }

        public System.Threading.Tasks.Task<string> endSessionAsync(string sessioncookie, string emsessionid)
        {
            return base.Channel.endSessionAsync(sessioncookie, emsessionid);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Mirolor.Sgd.Soap.EmulatorSession.endSessionsResponse Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession.endSessions(Mirolor.Sgd.Soap.EmulatorSession.endSessionsRequest request)
        {
            return base.Channel.endSessions(request);
        }

        public string endSessions(string sessioncookie, string[] emsessionids)
        {
            Mirolor.Sgd.Soap.EmulatorSession.endSessionsRequest inValue = new Mirolor.Sgd.Soap.EmulatorSession.endSessionsRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.emsessionids = emsessionids;
            Mirolor.Sgd.Soap.EmulatorSession.endSessionsResponse retVal = ((Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession)(this)).endSessions(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Mirolor.Sgd.Soap.EmulatorSession.endSessionsResponse> Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession.endSessionsAsync(Mirolor.Sgd.Soap.EmulatorSession.endSessionsRequest request)
        {
            return base.Channel.endSessionsAsync(request);
        }

        public System.Threading.Tasks.Task<Mirolor.Sgd.Soap.EmulatorSession.endSessionsResponse> endSessionsAsync(string sessioncookie, string[] emsessionids)
        {
            Mirolor.Sgd.Soap.EmulatorSession.endSessionsRequest inValue = new Mirolor.Sgd.Soap.EmulatorSession.endSessionsRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.emsessionids = emsessionids;
            return ((Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession)(this)).endSessionsAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Mirolor.Sgd.Soap.EmulatorSession.lookupSessionsResponse Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession.lookupSessions(Mirolor.Sgd.Soap.EmulatorSession.lookupSessionsRequest request)
        {
            return base.Channel.lookupSessions(request);
        }

        public string lookupSessions(string sessioncookie, string[] emsessionids, string[] desattrs)
        {
            Mirolor.Sgd.Soap.EmulatorSession.lookupSessionsRequest inValue = new Mirolor.Sgd.Soap.EmulatorSession.lookupSessionsRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.emsessionids = emsessionids;
            inValue.desattrs = desattrs;
            Mirolor.Sgd.Soap.EmulatorSession.lookupSessionsResponse retVal = ((Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession)(this)).lookupSessions(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Mirolor.Sgd.Soap.EmulatorSession.lookupSessionsResponse> Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession.lookupSessionsAsync(Mirolor.Sgd.Soap.EmulatorSession.lookupSessionsRequest request)
        {
            return base.Channel.lookupSessionsAsync(request);
        }

        public System.Threading.Tasks.Task<Mirolor.Sgd.Soap.EmulatorSession.lookupSessionsResponse> lookupSessionsAsync(string sessioncookie, string[] emsessionids, string[] desattrs)
        {
            Mirolor.Sgd.Soap.EmulatorSession.lookupSessionsRequest inValue = new Mirolor.Sgd.Soap.EmulatorSession.lookupSessionsRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.emsessionids = emsessionids;
            inValue.desattrs = desattrs;
            return ((Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession)(this)).lookupSessionsAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Mirolor.Sgd.Soap.EmulatorSession.openPEResponse Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession.openPE(Mirolor.Sgd.Soap.EmulatorSession.openPERequest request)
        {
            return base.Channel.openPE(request);
        }

        public string openPE(string sessioncookie, string appname, Mirolor.Sgd.Soap.EmulatorSession.Item[] options)
        {
            Mirolor.Sgd.Soap.EmulatorSession.openPERequest inValue = new Mirolor.Sgd.Soap.EmulatorSession.openPERequest();
            inValue.sessioncookie = sessioncookie;
            inValue.appname = appname;
            inValue.options = options;
            Mirolor.Sgd.Soap.EmulatorSession.openPEResponse retVal = ((Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession)(this)).openPE(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Mirolor.Sgd.Soap.EmulatorSession.openPEResponse> Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession.openPEAsync(Mirolor.Sgd.Soap.EmulatorSession.openPERequest request)
        {
            return base.Channel.openPEAsync(request);
        }

        public System.Threading.Tasks.Task<Mirolor.Sgd.Soap.EmulatorSession.openPEResponse> openPEAsync(string sessioncookie, string appname, Mirolor.Sgd.Soap.EmulatorSession.Item[] options)
        {
            Mirolor.Sgd.Soap.EmulatorSession.openPERequest inValue = new Mirolor.Sgd.Soap.EmulatorSession.openPERequest();
            inValue.sessioncookie = sessioncookie;
            inValue.appname = appname;
            inValue.options = options;
            return ((Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession)(this)).openPEAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Mirolor.Sgd.Soap.EmulatorSession.openXPEResponse Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession.openXPE(Mirolor.Sgd.Soap.EmulatorSession.openXPERequest request)
        {
            return base.Channel.openXPE(request);
        }

        public string openXPE(string sessioncookie, string appname, Mirolor.Sgd.Soap.EmulatorSession.Item[] options)
        {
            Mirolor.Sgd.Soap.EmulatorSession.openXPERequest inValue = new Mirolor.Sgd.Soap.EmulatorSession.openXPERequest();
            inValue.sessioncookie = sessioncookie;
            inValue.appname = appname;
            inValue.options = options;
            Mirolor.Sgd.Soap.EmulatorSession.openXPEResponse retVal = ((Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession)(this)).openXPE(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Mirolor.Sgd.Soap.EmulatorSession.openXPEResponse> Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession.openXPEAsync(Mirolor.Sgd.Soap.EmulatorSession.openXPERequest request)
        {
            return base.Channel.openXPEAsync(request);
        }

        public System.Threading.Tasks.Task<Mirolor.Sgd.Soap.EmulatorSession.openXPEResponse> openXPEAsync(string sessioncookie, string appname, Mirolor.Sgd.Soap.EmulatorSession.Item[] options)
        {
            Mirolor.Sgd.Soap.EmulatorSession.openXPERequest inValue = new Mirolor.Sgd.Soap.EmulatorSession.openXPERequest();
            inValue.sessioncookie = sessioncookie;
            inValue.appname = appname;
            inValue.options = options;
            return ((Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession)(this)).openXPEAsync(inValue);
        }

        public string resumeSession(string sessioncookie, string emsessionid)
        {
            return base.Channel.resumeSession(sessioncookie, emsessionid);
        }

        public System.Threading.Tasks.Task<string> resumeSessionAsync(string sessioncookie, string emsessionid)
        {
            return base.Channel.resumeSessionAsync(sessioncookie, emsessionid);
        }

        public string resumeSessionInPlace(string sessioncookie, string emsessionid, string launchid)
        {
            return base.Channel.resumeSessionInPlace(sessioncookie, emsessionid, launchid);
        }

        public System.Threading.Tasks.Task<string> resumeSessionInPlaceAsync(string sessioncookie, string emsessionid, string launchid)
        {
            return base.Channel.resumeSessionInPlaceAsync(sessioncookie, emsessionid, launchid);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Mirolor.Sgd.Soap.EmulatorSession.searchResponse Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession.search(Mirolor.Sgd.Soap.EmulatorSession.searchRequest request)
        {
            return base.Channel.search(request);
        }

        public string search(string sessioncookie, string searchspec, string[] desattrs)
        {
            Mirolor.Sgd.Soap.EmulatorSession.searchRequest inValue = new Mirolor.Sgd.Soap.EmulatorSession.searchRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.searchspec = searchspec;
            inValue.desattrs = desattrs;
            Mirolor.Sgd.Soap.EmulatorSession.searchResponse retVal = ((Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession)(this)).search(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Mirolor.Sgd.Soap.EmulatorSession.searchResponse> Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession.searchAsync(Mirolor.Sgd.Soap.EmulatorSession.searchRequest request)
        {
            return base.Channel.searchAsync(request);
        }

        public System.Threading.Tasks.Task<Mirolor.Sgd.Soap.EmulatorSession.searchResponse> searchAsync(string sessioncookie, string searchspec, string[] desattrs)
        {
            Mirolor.Sgd.Soap.EmulatorSession.searchRequest inValue = new Mirolor.Sgd.Soap.EmulatorSession.searchRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.searchspec = searchspec;
            inValue.desattrs = desattrs;
            return ((Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession)(this)).searchAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Mirolor.Sgd.Soap.EmulatorSession.startSessionResponse Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession.startSession(Mirolor.Sgd.Soap.EmulatorSession.startSessionRequest request)
        {
            return base.Channel.startSession(request);
        }

        public string startSession(string sessioncookie, string appname, Mirolor.Sgd.Soap.EmulatorSession.Item[] options)
        {
            Mirolor.Sgd.Soap.EmulatorSession.startSessionRequest inValue = new Mirolor.Sgd.Soap.EmulatorSession.startSessionRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.appname = appname;
            inValue.options = options;
            Mirolor.Sgd.Soap.EmulatorSession.startSessionResponse retVal = ((Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession)(this)).startSession(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Mirolor.Sgd.Soap.EmulatorSession.startSessionResponse> Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession.startSessionAsync(Mirolor.Sgd.Soap.EmulatorSession.startSessionRequest request)
        {
            return base.Channel.startSessionAsync(request);
        }

        public System.Threading.Tasks.Task<Mirolor.Sgd.Soap.EmulatorSession.startSessionResponse> startSessionAsync(string sessioncookie, string appname, Mirolor.Sgd.Soap.EmulatorSession.Item[] options)
        {
            Mirolor.Sgd.Soap.EmulatorSession.startSessionRequest inValue = new Mirolor.Sgd.Soap.EmulatorSession.startSessionRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.appname = appname;
            inValue.options = options;
            return ((Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession)(this)).startSessionAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Mirolor.Sgd.Soap.EmulatorSession.startSessionInPlaceResponse Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession.startSessionInPlace(Mirolor.Sgd.Soap.EmulatorSession.startSessionInPlaceRequest request)
        {
            return base.Channel.startSessionInPlace(request);
        }

        public string startSessionInPlace(string sessioncookie, string appname, string launchid, Mirolor.Sgd.Soap.EmulatorSession.Item[] options)
        {
            Mirolor.Sgd.Soap.EmulatorSession.startSessionInPlaceRequest inValue = new Mirolor.Sgd.Soap.EmulatorSession.startSessionInPlaceRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.appname = appname;
            inValue.launchid = launchid;
            inValue.options = options;
            Mirolor.Sgd.Soap.EmulatorSession.startSessionInPlaceResponse retVal = ((Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession)(this)).startSessionInPlace(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Mirolor.Sgd.Soap.EmulatorSession.startSessionInPlaceResponse> Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession.startSessionInPlaceAsync(Mirolor.Sgd.Soap.EmulatorSession.startSessionInPlaceRequest request)
        {
            return base.Channel.startSessionInPlaceAsync(request);
        }

        public System.Threading.Tasks.Task<Mirolor.Sgd.Soap.EmulatorSession.startSessionInPlaceResponse> startSessionInPlaceAsync(string sessioncookie, string appname, string launchid, Mirolor.Sgd.Soap.EmulatorSession.Item[] options)
        {
            Mirolor.Sgd.Soap.EmulatorSession.startSessionInPlaceRequest inValue = new Mirolor.Sgd.Soap.EmulatorSession.startSessionInPlaceRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.appname = appname;
            inValue.launchid = launchid;
            inValue.options = options;
            return ((Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession)(this)).startSessionInPlaceAsync(inValue);
        }

        public string suspendSession(string sessioncookie, string emsessionid)
        {
            return base.Channel.suspendSession(sessioncookie, emsessionid);
        }

        public System.Threading.Tasks.Task<string> suspendSessionAsync(string sessioncookie, string emsessionid)
        {
            return base.Channel.suspendSessionAsync(sessioncookie, emsessionid);
        }

        public string adminCount(string sessioncookie, string searchspec)
        {
            return base.Channel.adminCount(sessioncookie, searchspec);
        }

        public System.Threading.Tasks.Task<string> adminCountAsync(string sessioncookie, string searchspec)
        {
            return base.Channel.adminCountAsync(sessioncookie, searchspec);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Mirolor.Sgd.Soap.EmulatorSession.adminSearchStartResponse Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession.adminSearchStart(Mirolor.Sgd.Soap.EmulatorSession.adminSearchStartRequest request)
        {
            return base.Channel.adminSearchStart(request);
        }

        public string adminSearchStart(string sessioncookie, string searchspec, string[] desattrs, int noofresults, string searchtype)
        {
            Mirolor.Sgd.Soap.EmulatorSession.adminSearchStartRequest inValue = new Mirolor.Sgd.Soap.EmulatorSession.adminSearchStartRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.searchspec = searchspec;
            inValue.desattrs = desattrs;
            inValue.noofresults = noofresults;
            inValue.searchtype = searchtype;
            Mirolor.Sgd.Soap.EmulatorSession.adminSearchStartResponse retVal = ((Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession)(this)).adminSearchStart(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Mirolor.Sgd.Soap.EmulatorSession.adminSearchStartResponse> Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession.adminSearchStartAsync(Mirolor.Sgd.Soap.EmulatorSession.adminSearchStartRequest request)
        {
            return base.Channel.adminSearchStartAsync(request);
        }

        public System.Threading.Tasks.Task<Mirolor.Sgd.Soap.EmulatorSession.adminSearchStartResponse> adminSearchStartAsync(string sessioncookie, string searchspec, string[] desattrs, int noofresults, string searchtype)
        {
            Mirolor.Sgd.Soap.EmulatorSession.adminSearchStartRequest inValue = new Mirolor.Sgd.Soap.EmulatorSession.adminSearchStartRequest();
            inValue.sessioncookie = sessioncookie;
            inValue.searchspec = searchspec;
            inValue.desattrs = desattrs;
            inValue.noofresults = noofresults;
            inValue.searchtype = searchtype;
            return ((Mirolor.Sgd.Soap.EmulatorSession.ITarantellaEmulatorSession)(this)).adminSearchStartAsync(inValue);
        }

        public string adminSearchNext(string sessioncookie, string searchid, int noofresults)
        {
            return base.Channel.adminSearchNext(sessioncookie, searchid, noofresults);
        }

        public System.Threading.Tasks.Task<string> adminSearchNextAsync(string sessioncookie, string searchid, int noofresults)
        {
            return base.Channel.adminSearchNextAsync(sessioncookie, searchid, noofresults);
        }

        public string adminSearchEnd(string sessioncookie, string searchid)
        {
            return base.Channel.adminSearchEnd(sessioncookie, searchid);
        }

        public System.Threading.Tasks.Task<string> adminSearchEndAsync(string sessioncookie, string searchid)
        {
            return base.Channel.adminSearchEndAsync(sessioncookie, searchid);
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync()
        {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        public virtual System.Threading.Tasks.Task CloseAsync()
        {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginClose(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndClose));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration)
        {
            if ((endpointConfiguration == EndpointConfiguration.emulatorsession))
            {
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
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration)
        {
            if ((endpointConfiguration == EndpointConfiguration.emulatorsession))
            {
                return new System.ServiceModel.EndpointAddress("https://gateway-host.example/axis/services/document/emulatorsession");
            }
            throw new System.InvalidOperationException(string.Format("L\'endpoint denominato \'{0}\' non è stato trovato.", endpointConfiguration));
        }
        
        private static System.ServiceModel.Channels.Binding GetDefaultBinding()
        {
            return TarantellaEmulatorSessionClient.GetBindingForEndpoint(EndpointConfiguration.emulatorsession);
        }
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress()
        {
            return TarantellaEmulatorSessionClient.GetEndpointAddress(EndpointConfiguration.emulatorsession);
        }
    }
}
