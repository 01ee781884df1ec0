using Mirolor.Sipp.Core;
using Mirolor.Sipp.Core.Handlers;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace Mirolor.Client.Core
{
    internal class GoogleAuthHelper
    {

        public static void RequestAuthCode(string url, GoogleAuthSuccessCallback onSuccess,
                                           GoogleAuthErrorCallback onError)
        {
            HttpListener listener = null;
            try
            {
                var random = new Random();
                var port = -1;
                // Retries with a new port until Start succeeds, for example when the port is
                // taken. random.Next yields 49152 to 65534, because its upper bound is exclusive.
                while (listener == null)
                {
                    listener = new HttpListener();
                    port = random.Next(49152, 65535);
                    listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
                    try
                    {
                        listener.Start();
                        break;
                    }
                    catch
                    {
                        listener = null;
                    }
                }
                // The same string goes to Google and to the success callback, since the token
                // exchange has to present the same redirect URI.
                string redirectUri = string.Format("http://127.0.0.1:{0}", port);
                Serilog.Log.Information("Attendo autorizzazione google su: {redirectUri}", redirectUri);

                var googleUrl = ReplaceRedirectUri(url, redirectUri);
                var urlOpener = DependencyFactory.CreateUrlOpener();
                urlOpener(googleUrl);

                var requestHandler = new CallbackRequestHandler
                {
                    ErrorCallback = onError,
                    SuccessCallback = onSuccess,
                    RedirectUri = redirectUri
                };
                // Only one request is awaited, and the handler runs on a pool thread.
                var result = listener.BeginGetContext(requestHandler.ProcessRequest, listener);
                var ok = result.AsyncWaitHandle.WaitOne(TimeSpan.FromMinutes(5));
                if (ok)
                {
                    // Keeps the listener open for five more seconds so the handler can finish
                    // responding and calling back before finally stops it.
                    Thread.Sleep(5000);
                }
                else
                {
                    Serilog.Log.Warning("Timeout autorizzazione google");
                    onError("Timeout autorizzazione google");
                }
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e, "Errore in autorizzazione google");
                // Any exception, including one from the URL opener, is reported to onError with
                // its message.
                onError(e.Message);
            }
            finally
            {
                listener?.Stop();
            }
        }

        private static string ReplaceRedirectUri(string url, string redirectUri)
        {
            var urlBuilder = new UriBuilder(url);
            var queryString = HttpUtility.ParseQueryString(urlBuilder.Query);
            queryString.Set("redirect_uri", redirectUri);
            urlBuilder.Query = queryString.ToString();
            return urlBuilder.Uri.ToString();
        }
    }

    internal class CallbackRequestHandler
    {
        public GoogleAuthSuccessCallback SuccessCallback { get; set; }

        public GoogleAuthErrorCallback ErrorCallback { get; set; }

        public string RedirectUri { get; set; }

        /// <summary>
        /// Writes and closes the response before running any callback, so the browser gets its page
        /// even if a callback throws. A request with neither a code nor an error calls no callback.
        /// Exceptions are logged rather than rethrown, since this runs on a pool thread.
        /// </summary>
        public void ProcessRequest(IAsyncResult result)
        {
            try
            {
                HttpListener listener = (HttpListener)result.AsyncState;
                HttpListenerContext context = listener.EndGetContext(result);

                NameValueCollection queryParams = context.Request.QueryString;

                HttpListenerResponse response = context.Response;
                var message = "Ok, risposta ricevuta. Chiudere la pagina.";
                byte[] buffer = Encoding.UTF8.GetBytes(message);

                response.ContentLength64 = buffer.Length;
                Stream output = response.OutputStream;
                output.Write(buffer, 0, buffer.Length);
                output.Close();

                if (!String.IsNullOrEmpty(queryParams["code"]))
                {
                    Serilog.Log.Information("Inoltro autorizzazione google");
                    SuccessCallback(queryParams["code"], RedirectUri);
                }
                else if (!String.IsNullOrEmpty(queryParams["error"]))
                {
                    var error = queryParams["error"];
                    Serilog.Log.Warning("Errore autorizzazione google: {error}", error);
                    ErrorCallback(error);
                }
                else
                {
                    Serilog.Log.Error("Risposta inaspettata autorizzazione google");
                }
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e, "Errore durante il processing della risposta");
            }
        }
    }
}
