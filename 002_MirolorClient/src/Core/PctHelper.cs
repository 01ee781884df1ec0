/*
 * Gets one-time login data from a configured URL using client-certificate authentication. LoginOtp
 * picks a certificate from the current user's personal store and sends a request carrying it along
 * with the default Windows credentials. It then maps the reply's JSON fields type, user and passwd
 * onto an OTPLogin.
 */
using Newtonsoft.Json;
using Mirolor.Client.Config;
using Mirolor.Client.Properties;
using Mirolor.Sipp.Core.Handlers;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

namespace Mirolor.Client.Core
{
    sealed class PctHelper
    {
        private readonly IClientConfiguration configuration;

        public PctHelper(IClientConfiguration configuration)
            => this.configuration = configuration;

        public OTPLogin LoginOtp(string codiceFiscale)
        {
            var cert = PickCertificate();
            HttpWebRequest request = 
                (HttpWebRequest)WebRequest.Create(configuration.PctOtpUrl);
            request.ClientCertificates.Add(cert);
            request.UseDefaultCredentials = true;
            // GetResponse throws WebException on an error status, so only successful replies reach
            // the parsing below.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            using(StreamReader sr = new StreamReader(response.GetResponseStream()))
            {
                string jsonResponse = sr.ReadToEnd();
                Serilog.Log.Debug("Response {response}", jsonResponse);
                // The anonymous object only serves as a type template. Fields missing from the
                // JSON come back null.
                var json = new { type = "", user = "", passwd = "" };
                var resultJson = JsonConvert.DeserializeAnonymousType(jsonResponse, json);
                return new OTPLogin { Type = resultJson.type, User = resultJson.user, Passwd = resultJson.passwd };
            }
        }

        /// <summary>
        /// With exactly one certificate in the store, that one is used without asking. Otherwise a
        /// single-selection dialog lists the store's certificates, and choosing none throws
        /// OperationCanceledException. The store is closed in finally either way.
        /// </summary>
        private static X509Certificate2 PickCertificate()
        {
            X509Certificate2 cert;
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                if (store.Certificates.Count == 1)
                {
                    cert = store.Certificates[0];
                }
                else
                {
                    var certificates = X509Certificate2UI.SelectFromCollection(
                        store.Certificates, "Seleziona identità",
                        "Selezionare l'identità", 
                        X509SelectionFlag.SingleSelection);
                    if (certificates.Count == 0) throw new OperationCanceledException(Resources.ErrOperationCancelledByUser);
                    cert = certificates[0];
                }
            }
            finally
            {
                store.Close();
            }
            return cert;
        }
    }
}
