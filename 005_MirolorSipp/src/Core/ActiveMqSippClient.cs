/*
 * Connects to an ActiveMQ broker through NMS, listens on one topic and publishes on another, and
 * passes each received message to a serializer and then to a message processor. StartClient builds
 * the connection, session, producer and consumer in that order and starts the processor last.
 * StopClient tears those objects down, and SendMessage needs the producer and session that
 * StartClient left in place. The same object is handed to the processor as the context for
 * handlers, giving them the DAV client, the temp helper, checksums and a folder layout under the
 * user profile that depends on the name set through setVnotName.
 */
using Apache.NMS;
using Apache.NMS.ActiveMQ;
using Serilog;
using Mirolor.Sipp.Api;
using Mirolor.Utils;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Mirolor.Sipp.Core
{
    /// <summary>
    /// Client Sipp
    /// </summary>
    public class ActiveMqSippClient : ISippClient, ISippClientContext
    {
        /// <summary>
        /// Configurazione
        /// </summary>
        private readonly ActiveMqConfig configuration;

        /// <summary>
        /// Serializzatore
        /// </summary>
        private readonly ISippMessageSerializer serializer;

        /// <summary>
        /// Processor
        /// </summary>
        private readonly IMessageProcessor processor;

        /// <summary>
        /// DavClient
        /// </summary>
        private readonly ISippDavClient davClient;

        /// <summary>
        /// tempHelper
        /// </summary>
        private readonly ITempHelper tempHelper;

        /// <summary>
        /// vnotName
        /// </summary>
        private string vnotName;

        /// <summary>
        /// Holder connessione
        /// </summary>
        private IConnection connection;

        /// <summary>
        /// Session
        /// </summary>
        private ISession session;

        /// <summary>
        /// Consumer JMS
        /// </summary>
        private IMessageConsumer consumer;

        /// <summary>
        /// Producer JMS
        /// </summary>
        private IMessageProducer producer;

        public ActiveMqSippClient(ActiveMqConfig config, ISippMessageSerializer serializer, IMessageProcessor processor, ISippDavClient davClient, ITempHelper tempHelper)
        {
            configuration = config;
            this.serializer = serializer;
            this.processor = processor;
            this.davClient = davClient;
            this.tempHelper = tempHelper;
        }

        /// <summary>
        /// Start client
        /// </summary>
        public void StartClient()
        {
            while (true)
            {
                // Each attempt begins by closing whatever an earlier failed attempt left open, so
                // at most one connection is held at a time.
                StopClient();
                try
                {
                    // With WatchTopicAdvisories off, the connection does not watch the broker's
                    // advisory topics.
                    var factory = new ConnectionFactory
                    {
                        BrokerUri = new Uri(configuration.BrokerUri),
                        UserName = configuration.Username,
                        Password = configuration.Password,
                        WatchTopicAdvisories = false
                    };

                    connection = factory.CreateConnection();
                    // Errors raised later on the open connection are only logged here; the retry
                    // loop only covers exceptions thrown while setting up.
                    connection.ExceptionListener += exc => Log.Error(exc, "Errore OpenWire");
                    if (connection is Connection)
                    {
                        Connection cn = (Connection)connection;
                        string sippProto = GetMqFromSippBroker(this.configuration.BrokerUri) + "-" + cn.ProtocolVersion.ToString();
                        Environment.SetEnvironmentVariable("MirolorProtocolVersion", sippProto);
                    }
                    else
                    {
                        Environment.SetEnvironmentVariable("MirolorProtocolVersion", "0");
                    }
                    connection.Start();

                    // With AutoAcknowledge, a message is acknowledged when the listener returns.
                    // ProcessActiveMQMessage catches every error, so a message that failed
                    // processing is still acknowledged.
                    session = connection.CreateSession(AcknowledgementMode.AutoAcknowledge);
                    // Both configured names are opened as topics, not queues. The consumer is not
                    // durable, so only messages published while it is subscribed are received.
                    producer = session.CreateProducer(session.GetTopic(configuration.SendQueue));
                    consumer = session.CreateConsumer(session.GetTopic(configuration.ReceiveQueue));
                    consumer.Listener += msg => ProcessActiveMQMessage(msg);

                    // The processor starts only once every NMS object exists. The return then ends
                    // the retry loop.
                    processor.StartProcessor();
                    return;
                }
                catch (Exception e)
                {
                    Log.Error(e, "Errore in StartClient");
                    // On any failure it waits 5 seconds and tries again, so an unreachable broker
                    // keeps this call blocked until it can be reached.
                    Thread.Sleep(TimeSpan.FromSeconds(5));
                }
            }
        }

        /// <summary>
        /// Processa il messaggio
        /// </summary>
        /// <param name="message">messaggio</param>
        private void ProcessActiveMQMessage(IMessage message)
        {
            // Runs for each message the consumer delivers. Text and bytes bodies both become a
            // string, which is deserialized and passed on with this client as the context. Any
            // error, including an unknown message type, is logged and swallowed, so one bad
            // message does not stop the listener.
            try
            {
                string toDeserialize = null;

                if (message is ITextMessage)
                {
                    toDeserialize = ((ITextMessage)message).Text;
                }
                else if (message is IBytesMessage)
                {
                    var bytesMessage = message as IBytesMessage;
                    // The buffer is sized from BodyLength and filled by one ReadBytes call. Reset
                    // rewinds the body so it can be read again, and the bytes are decoded as
                    // UTF-8.
                    var buffer = new byte[bytesMessage.BodyLength];
                    bytesMessage.ReadBytes(buffer);
                    bytesMessage.Reset();
                    toDeserialize = Encoding.UTF8.GetString(buffer);
                }
                else
                {
                    throw new ArgumentException($"Tipo di messaggio sconosciuto: {message.GetType()}");
                }

                var toProcess = serializer.DeserializeMessage(toDeserialize);
                // ProcessMessage only queues the work, so this returns before any handler has run.
                processor.ProcessMessage(toProcess, this);
            }
            catch (Exception e)
            {
                Log.Error(e, "Errore durante il processing del messaggio");
            }
        }

        /// <summary>
        /// Stop client
        /// </summary>
        public void StopClient()
        {
            // Closing the connection also closes its session, producer and consumer; the
            // references are then cleared.
            try
            {
                // A failing Close is logged at debug level and not rethrown. This lets StartClient
                // call StopClient on every attempt, even when the connection is broken or was
                // never opened.
                connection?.Close();
            }
            catch (Exception e)
            {
                Log.Debug(e, "Errore durante lo StopClient");
            }
            finally
            {
                connection = null;
                session = null;
                producer = null;
                consumer = null;
            }
        }

        /// <summary>
        /// Invio messaggio
        /// </summary>
        /// <param name="toSend">messaggio</param>
        public void SendMessage(SippMessage toSend)
        {
            try
            {
                // A null producer or session means StartClient has not completed or StopClient has
                // run. That state, like any serialization or send error, reaches the caller as
                // SippClientException with the cause as the inner exception.
                if (producer != null && session != null)
                {
                    // The message goes out as a text message whose body is the serialized JSON.
                    var message = session.CreateTextMessage(serializer.SerializeMessage(toSend));
                    producer.Send(message);
                }
                else
                {
                    throw new IllegalStateException("Stato client non valido");
                }
            }
            catch (Exception e)
            {
                throw new SippClientException("Errore durante l'invio del messaggio", e);
            }
        }

        /// <summary>
        /// Invio payload
        /// </summary>
        /// <param name="toSend">il payload</param>
        public void SendPayload(ISippPayload toSend)
        {
            // Behaves like SendMessage, exceptions included.
            SendMessage(new SippMessage(toSend));
        }

        public ISippDavClient GetDavClient()
        {
            return davClient;
        }

        public ITempHelper GetTempHelper()
        {
            return tempHelper;
        }

        public string getMirolorTestiDir()
        {
            // The three folders sit side by side under the base. With vnot name v1, this gives
            // <profile>/Mirolor/v1/testi, and the other two end in testiInfo and backup.
            return getMirolorBase() + Path.DirectorySeparatorChar + "testi";
        }

        public string getMirolorInfoDir()
        {
            return getMirolorBase() + Path.DirectorySeparatorChar + "testiInfo";
        }

        public string getMirolorBackupDir()
        {
            return getMirolorBase() + Path.DirectorySeparatorChar + "backup";
        }

        private string getMirolorBase()
        {
            // The base folder depends on the vnot name; until setVnotName is called the path ends
            // in "\\Mirolor\\" with nothing after it.
            // The separators are the platform's own, so that a FileSystemWatcher on these folders
            // also works where the separator is not a backslash.
            return (Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\Mirolor\\" + getVnotName()).Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// calculate checksum
        /// </summary>
        public String CalculateChecksum(String filename)
        {
            // Streams the file through MD5 and returns 32 lowercase hex characters. The bytes AB
            // 01 become AB-01 from BitConverter and then ab01. A missing or unreadable file throws
            // to the caller.
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(filename))
            {
                var hash = md5.ComputeHash(stream);
                return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
            }
        }

        /// <summary>
        /// set vnotName
        /// </summary>
        public void setVnotName(String vnotName)
        {
            // The folder getters compute their paths on every call, so changing the name moves
            // every folder they return from then on.
            this.vnotName = vnotName;
        }

        /// <summary>
        /// vnotName
        /// </summary>
        public String getVnotName()
        {
            return this.vnotName;
        }

        public static string GetMqFromSippBroker(string sippBrokerUrl)
        {
            string mqBrokerHardwarePattern = "(ssl:[/][/]mq[^.]+)";
            String send2sipp = "";
            foreach (Match mymatch in Regex.Matches(sippBrokerUrl, mqBrokerHardwarePattern))
            {
                if (mymatch.Success)
                {
                    // Groups[0] is the whole match, so indexing runs from 1.
                    for (int i = 1; i < mymatch.Groups.Count; i++)
                    {
                        if (send2sipp != "") { send2sipp += "-"; }
                        send2sipp += mymatch.Groups[i].Value.Replace("ssl://", "");
                    }
                }
            }
            if (send2sipp != "")
            {
                return send2sipp;
            }
            return "mqXX";
        }
    }

    /// <summary>
    /// Configurazione del client
    /// </summary>
    public class ActiveMqConfig
    {
        public string Username { get; private set; }

        public string Password { get; private set; }

        public string BrokerUri { get; private set; }

        public string SendQueue { get; private set; }

        public string ReceiveQueue { get; private set; }

        public string ClientId { get; private set; }

        public ActiveMqConfig(string brokerUri, string username, string password, string clientId)
        {
            BrokerUri = brokerUri;
            // The user name is lowercased and trimmed before both topic names are built. So "
            // User1 " sends on sipp/user1/client and receives on sipp/user1/sinfonstudio. A null
            // user name throws here, and the password is kept exactly as given.
            Username = username.ToLowerInvariant().Trim();
            Password = password;
            SendQueue = "sipp/" + Username + "/client";
            ReceiveQueue = "sipp/" + Username + "/sinfonstudio";
            ClientId = clientId;
        }
    }
}
