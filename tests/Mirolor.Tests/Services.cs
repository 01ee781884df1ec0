using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Apache.NMS;
using Apache.NMS.ActiveMQ;
using Mirolor.Sipp.Api;
using Mirolor.Sipp.Core;

namespace Mirolor.Tests
{
    /// <summary>The servers that scripts/services.sh starts on this machine.</summary>
    public static class Services
    {
        public const string Broker = "tcp://127.0.0.1:61613";
        public static readonly Uri Dav = new Uri("http://127.0.0.1:8080/dav/");
        public static readonly Uri Sgd = new Uri("https://localhost:8443/");
        /// <summary>
        /// Credentials that DavHttp sends on every DAV request.
        /// </summary>
        public const string DavUser = "dav", DavPassword = "davpass";

        private static HttpClient DavHttp()
        {
            var http = new HttpClient();
            // The Basic scheme value is the base64 of the ASCII text "user:password".
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic",
                Convert.ToBase64String(Encoding.ASCII.GetBytes(DavUser + ":" + DavPassword)));
            return http;
        }

        /// <summary>Puts the bytes on the DAV server under a new name and returns its URL.</summary>
        public static string DavPut(byte[] content)
        {
            // A new GUID name means every put creates a new resource.
            var url = new Uri(Dav, Guid.NewGuid().ToString("N")).ToString();
            // The call blocks on Result, and EnsureSuccessStatusCode throws when the server
            // refuses the put.
            using (var http = DavHttp()) http.PutAsync(url, new ByteArrayContent(content)).Result.EnsureSuccessStatusCode();
            return url;
        }

        /// <summary>The bytes at the URL, or null when the server has none.</summary>
        public static byte[] DavGet(string url)
        {
            using (var http = DavHttp())
            using (var response = http.GetAsync(url).Result)
            {
                // A 404 becomes null, while any other failure status throws.
                return response.StatusCode == HttpStatusCode.NotFound ? null : response.EnsureSuccessStatusCode().Content.ReadAsByteArrayAsync().Result;
            }
        }

        /// <summary>What the SGD stand-in holds for the user: logged in, TCC cookie, emulator sessions.</summary>
        public static JObject SgdState(string user)
        {
            using (var http = new HttpClient())
            {
                var all = JArray.Parse(http.GetStringAsync(new Uri(Sgd, "sessions")).Result);
                return all.OfType<JObject>().FirstOrDefault(o => (string)o["user"] == user);
            }
        }

        /// <summary>
        /// Yields "u" followed by ten hex digits, 11 characters in total.
        /// </summary>
        public static string NewUser() => "u" + Guid.NewGuid().ToString("N").Substring(0, 10);
    }

    /// <summary>The office side of SIPP: publishes on sipp/&lt;user&gt;/sinfonstudio, reads sipp/&lt;user&gt;/client.</summary>
    public sealed class SippPeer : IDisposable
    {
        private readonly IConnection connection;
        private readonly ISession session;
        private readonly IMessageProducer producer;
        private readonly JsonSippMessageSerializer serializer = new JsonSippMessageSerializer();
        /// <summary>
        /// Filled from the broker's listener thread and drained by NextMessage; the blocking
        /// collection keeps this thread-safe.
        /// </summary>
        private readonly BlockingCollection<SippMessage> received = new BlockingCollection<SippMessage>();

        public SippPeer(string user)
        {
            connection = new ConnectionFactory { BrokerUri = new Uri(Services.Broker), UserName = "office", Password = "office" }.CreateConnection();
            session = connection.CreateSession(AcknowledgementMode.AutoAcknowledge);
            producer = session.CreateProducer(session.GetTopic("sipp/" + user + "/sinfonstudio"));
            // Every message on the client topic is assumed to be a text message; it is
            // deserialized as it arrives and queued.
            session.CreateConsumer(session.GetTopic("sipp/" + user + "/client")).Listener +=
                m => received.Add(serializer.DeserializeMessage(((ITextMessage)m).Text));
        }

        public SippMessage Send(ISippPayload payload) => Send(new SippMessage(payload));

        public SippMessage Send(SippMessage message)
        {
            producer.Send(session.CreateTextMessage(serializer.SerializeMessage(message)));
            return message;
        }

        /// <summary>The next message of type T from the client, skipping others; fails after the timeout.</summary>
        public T Next<T>(int seconds = 20) where T : class, ISippPayload => (T)NextMessage<T>(seconds).Payload;

        public SippMessage NextMessage<T>(int seconds = 20) where T : class, ISippPayload
        {
            var until = DateTime.UtcNow.AddSeconds(seconds);
            // The remaining time is worked out again before each take and clamped at zero, so the
            // wait ends at the deadline. Messages of other types are taken and dropped.
            while (received.TryTake(out var message, Math.Max(0, (int)(until - DateTime.UtcNow).TotalMilliseconds)))
            {
                if (message.Payload is T) return message;
            }
            throw new TimeoutException("Nessun " + typeof(T).Name + " dal client");
        }

        /// <summary>
        /// Stopping the connection halts delivery to the listener.
        /// </summary>
        public void Dispose() => connection.Stop();
    }

    public static class Wait
    {
        /// <summary>
        /// Checks the condition every 100 ms and throws a TimeoutException once the deadline has
        /// passed. A condition that is already true returns at once.
        /// </summary>
        public static void Until(Func<bool> condition, int seconds = 20)
        {
            var until = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > until) throw new TimeoutException("Condizione non raggiunta");
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Each call makes a new folder named by a GUID under the system temp path; the folder is
        /// not removed afterwards.
        /// </summary>
        public static string NewFolder() =>
            Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mirolor-tests", Guid.NewGuid().ToString("N"))).FullName;
    }
}
