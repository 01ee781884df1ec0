/*
 * Sends one access record per call to the log server. LogAccess builds the record through
 * AccessLogUtils, serializes it to JSON, signs that exact JSON text with HMAC-SHA512 and posts it
 * with the hex signature as the hmac query parameter. The signature covers the same string that is
 * uploaded, so the two must stay identical. Every exception is caught and logged, so callers never
 * see a failure from logging an access.
 */
using Mirolor.Client.Config;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Serilog;
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace Mirolor.Client.AccessLog
{
    internal class RestAccessLogger : IAccessLogger
    {
        /// <summary>
        /// Key bytes for the HMAC, taken as the UTF-8 encoding of this string.
        /// </summary>
        private const string Secret = "<ACCESS_LOG_HMAC_SECRET>";

        private readonly IClientConfiguration configuration;

        public RestAccessLogger(IClientConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public void LogAccess(string username, string vnot)
        {
            try
            {
                using (var wc = new WebClient())
                {
                    wc.Encoding = Encoding.UTF8;
                    var payload = BuildPayload(configuration.ClientActivationCode, username, vnot);
                    var hmac = CalculateHmac(payload, Secret);
                    var url = configuration.LogServerBaseUrl + "?hmac=" + hmac;
                    Log.Debug(payload ?? "");
                    var response = wc.UploadString(url, payload);
                    Log.Information("Access log: " + response);
                }
            }
            catch (WebException e)
            {
                var bodyResponse = "";
                // e.Response is null when no HTTP response arrived, such as on a connection
                // failure; then the exception is logged with an empty message.
                var stream = e.Response?.GetResponseStream();
                if (stream != null)
                {
                    using (var reader = new StreamReader(stream))
                    {
                        bodyResponse = reader.ReadToEnd();
                    }
                }
                Log.Error(e, bodyResponse ?? "");
            }
            catch (Exception e)
            {
                Log.Error(e, "Errore imprevisto access log");
            }
        }

        static string BuildPayload(string clientCode, string username, string vnot)
        {
            var accessLog = AccessLogUtils.BuildAccessLog(clientCode, username, vnot);
            var payload = JsonConvert.SerializeObject(
                accessLog, 
                new JsonConverter[] {
                    new IsoDateTimeConverter() {
                        // Local time from DateTime.Now is written with no offset and no T
                        // separator: date, a space, then 24-hour time.
                        DateTimeFormat = "yyyy'-'MM'-'dd HH':'mm':'ss"
                    }
                });
            return payload;
        }

        static string CalculateHmac(string payload, string secret)
        {
            var encoding = Encoding.UTF8;

            using (var hmac = new HMACSHA512(encoding.GetBytes(secret)))
            {
                var bytesPayload = encoding.GetBytes(payload);

                var hashBytes = hmac.ComputeHash(bytesPayload);
                // Lowercase hex with the dashes removed: 64 hash bytes become a 128-character
                // string.
                return BitConverter.ToString(hashBytes).ToLower().Replace("-", string.Empty);
            }
        }
    }
}
