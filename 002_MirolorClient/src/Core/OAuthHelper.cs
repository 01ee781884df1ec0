/*
 * Gets an OAuth authorization code through an embedded login window rather than a local listener.
 * RequestAuthCode builds a private CallbackRequestHandler holding the callbacks and the redirect
 * URI. It passes the handler's ProcessRequest to OAuthLoginWindow.ShowDialog, and that method
 * takes the query parameters as a NameValueCollection. A non-empty code goes to the success
 * callback; otherwise the error value, or a generic message, goes to the error callback.
 */
using Mirolor.Client.Ui;
using Mirolor.Sipp.Api.Payloads;
using Mirolor.Sipp.Core;
using Mirolor.Sipp.Core.Handlers;
using System;
using System.Collections.Specialized;
using System.Net;

namespace Mirolor.Client.Core
{
    /// <summary>
    /// Helper per gestire l'autorizzazione generica di uno scope
    /// </summary>
    public class OAuthHelper
    {

        public static void RequestAuthCode(OAuthCodeRequest req,
            OAuthSuccessCallback onSuccess, OAuthErrorCallback onError)
        {
            HttpListener listener = null;
            try
            {
                CallbackRequestHandler requestHandler =
                    new CallbackRequestHandler
                    {
                        ErrorCallback = onError, SuccessCallback = onSuccess, RedirectUri = req.RedirectUri,
                    };
                OAuthLoginWindow.ShowDialog(req.Url, req.RedirectUri, requestHandler.ProcessRequest);
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e, "Errore in autorizzazione notartel");
                onError(e.Message);
            }
            finally
            {
                listener?.Stop();
            }
        }

        /// <summary>
        /// Nested and private, so inside OAuthHelper this name resolves here and not to the
        /// CallbackRequestHandler of the same namespace.
        /// </summary>
        private class CallbackRequestHandler
        {
            
            public OAuthSuccessCallback SuccessCallback { get; set; }

            public OAuthErrorCallback ErrorCallback { get; set; }

            public string RedirectUri { get; set; }

            /// <summary>
            /// Any reply without a code counts as an error; for example, an empty query reports
            /// "errore generico". Exceptions from the callbacks are logged and not rethrown.
            /// </summary>
            public void ProcessRequest(NameValueCollection queryParams)
            {
                try
                {
                    if (!String.IsNullOrEmpty(queryParams["code"]))
                    {
                        Serilog.Log.Information("Inoltro autorizzazione notartel");
                        SuccessCallback(queryParams["code"], RedirectUri);
                    }
                    else
                    {
                        String error = !String.IsNullOrEmpty(queryParams["error"]) ? queryParams["error"]
                                                                                   : "errore generico";
                        Serilog.Log.Warning("Errore richiesta: " + error);
                        ErrorCallback(error);
                    }
                }
                catch (Exception e)
                {
                    Serilog.Log.Error(e, "Errore durante il processing della risposta");
                }
            }
        }
    }
}
