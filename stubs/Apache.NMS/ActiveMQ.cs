// Stand-in for the Apache.NMS.ActiveMQ package (not served by any registry here): the called
// members only, speaking STOMP 1.2 over TCP (TLS for ssl://) to an ActiveMQ broker's STOMP
// connector. failover:(a,b) tries each address in turn. Topics map to /topic/<name>. A MESSAGE
// frame with a content-length header is a bytes message (as the broker marks JMS bytes
// messages), one without is a text message.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Apache.NMS.ActiveMQ
{
    public class ConnectionFactory
    {
        public Uri BrokerUri { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool WatchTopicAdvisories { get; set; }

        public IConnection CreateConnection()
        {
            var text = BrokerUri.OriginalString;
            // Each failover address is tried once, only while connecting. The NMS failover
            // transport also reconnects after a lost connection.
            var addresses = text.StartsWith("failover:", StringComparison.OrdinalIgnoreCase)
                ? text.Substring(text.IndexOf('(') + 1, text.IndexOf(')') - text.IndexOf('(') - 1).Split(',')
                : new[] { text };
            Exception last = null;
            foreach (var address in addresses)
            {
                try
                {
                    return new Connection(new Uri(address.Trim()), UserName, Password);
                }
                catch (Exception e) when (e is IOException || e is SocketException || e is NMSException)
                {
                    last = e;
                }
            }
            throw new NMSException("Broker non raggiungibile: " + text, last);
        }
    }

    public class Connection : IConnection
    {
        private readonly TcpClient tcp;
        private readonly Stream stream;
        private readonly object writeLock = new object();
        private readonly ConcurrentDictionary<string, MessageConsumer> consumers = new ConcurrentDictionary<string, MessageConsumer>();
        private readonly ConcurrentDictionary<string, ManualResetEventSlim> receipts = new ConcurrentDictionary<string, ManualResetEventSlim>();
        private int nextId;
        private volatile bool closed;

        public event ExceptionListener ExceptionListener;

        /// <summary>The STOMP version the broker accepted.</summary>
        public string ProtocolVersion { get; }

        internal Connection(Uri address, string user, string password)
        {
            tcp = new TcpClient(address.Host, address.Port);
            stream = tcp.GetStream();
            if (address.Scheme.Equals("ssl", StringComparison.OrdinalIgnoreCase))
            {
                var ssl = new SslStream(stream);
                ssl.AuthenticateAsClient(address.Host);
                stream = ssl;
            }
            Write("CONNECT", new Dictionary<string, string>
            {
                ["accept-version"] = "1.2", ["host"] = address.Host, ["login"] = user, ["passcode"] = password, ["heart-beat"] = "0,0",
            });
            var connected = ReadFrame();
            if (connected?.Command != "CONNECTED")
            {
                tcp.Close();
                throw new NMSException("Connessione rifiutata: " + connected?.Header("message"));
            }
            ProtocolVersion = connected.Header("version") ?? "1.0";
            new Thread(ReadLoop) { IsBackground = true, Name = "stomp-reader" }.Start();
        }

        /// <summary>
        /// Empty in this stub, so messages flow as soon as a subscription exists. In NMS, delivery
        /// begins only after Start.
        /// </summary>
        public void Start() { }

        /// <summary>
        /// Here Stop disconnects and closes the socket. In NMS it only pauses delivery, and the
        /// connection can be started again.
        /// </summary>
        public void Stop()
        {
            if (closed) return;
            try { Write("DISCONNECT", new Dictionary<string, string>()); } catch (IOException) { }
            closed = true;
            tcp.Close();
        }

        public void Close() => Stop();

        /// <summary>
        /// The acknowledgement mode is ignored, and every subscription uses auto acknowledgement.
        /// </summary>
        public ISession CreateSession(AcknowledgementMode mode) => new Session(this);

        internal MessageConsumer Subscribe(string destination)
        {
            var id = Interlocked.Increment(ref nextId).ToString();
            var consumer = new MessageConsumer();
            consumers[id] = consumer;
            var receipt = new ManualResetEventSlim();
            receipts["sub-" + id] = receipt;
            Write("SUBSCRIBE", new Dictionary<string, string> { ["id"] = id, ["destination"] = destination, ["ack"] = "auto", ["receipt"] = "sub-" + id });
            if (!receipt.Wait(TimeSpan.FromSeconds(30))) throw new NMSException("Sottoscrizione non confermata: " + destination);
            return consumer;
        }

        internal void Send(string destination, string text)
        {
            if (closed) throw new IllegalStateException("Connessione chiusa");
            Write("SEND", new Dictionary<string, string> { ["destination"] = destination, ["content-type"] = "text/plain;charset=utf-8" }, Encoding.UTF8.GetBytes(text));
        }

        private void Write(string command, IDictionary<string, string> headers, byte[] body = null)
        {
            var head = new StringBuilder(command).Append('\n');
            foreach (var h in headers) head.Append(h.Key).Append(':').Append(Escape(h.Value)).Append('\n');
            head.Append('\n');
            var bytes = Encoding.UTF8.GetBytes(head.ToString()).Concat(body ?? new byte[0]).Concat(new byte[] { 0 }).ToArray();
            lock (writeLock)
            {
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
            }
        }

        private void ReadLoop()
        {
            try
            {
                Frame frame;
                while (!closed && (frame = ReadFrame()) != null)
                {
                    if (frame.Command == "MESSAGE" && consumers.TryGetValue(frame.Header("subscription") ?? "", out var consumer))
                    {
                        consumer.Deliver(frame.Header("content-length") != null
                            ? (IMessage)new BytesMessage(frame.Body)
                            : new TextMessage(Encoding.UTF8.GetString(frame.Body)));
                    }
                    else if (frame.Command == "RECEIPT" && receipts.TryRemove(frame.Header("receipt-id") ?? "", out var receipt))
                    {
                        receipt.Set();
                    }
                    else if (frame.Command == "ERROR")
                    {
                        ExceptionListener?.Invoke(new NMSException(frame.Header("message") ?? "Errore dal broker"));
                    }
                }
            }
            catch (Exception e) when (!closed)
            {
                ExceptionListener?.Invoke(e);
            }
            catch (Exception)
            {
                // chiusura richiesta: il socket chiuso interrompe la lettura
            }
        }

        private Frame ReadFrame()
        {
            string command;
            do
            {
                command = ReadLine();
                if (command == null) return null;
            } while (command.Length == 0); // righe vuote: heart-beat
            var frame = new Frame { Command = command };
            string line;
            while (!string.IsNullOrEmpty(line = ReadLine()))
            {
                var colon = line.IndexOf(':');
                var key = line.Substring(0, colon);
                if (!frame.Headers.ContainsKey(key)) frame.Headers[key] = Unescape(line.Substring(colon + 1));
            }
            var length = frame.Header("content-length");
            var body = new MemoryStream();
            if (length != null)
            {
                var buffer = new byte[int.Parse(length)];
                for (int read = 0, n; read < buffer.Length; read += n)
                {
                    if ((n = stream.Read(buffer, read, buffer.Length - read)) <= 0) return null;
                }
                body.Write(buffer, 0, buffer.Length);
                if (stream.ReadByte() < 0) return null; // il NUL finale
            }
            else
            {
                int b;
                while ((b = stream.ReadByte()) > 0) body.WriteByte((byte)b);
                if (b < 0) return null;
            }
            frame.Body = body.ToArray();
            return frame;
        }

        private string ReadLine()
        {
            var line = new MemoryStream();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n') line.WriteByte((byte)b);
            if (b < 0) return null;
            return Encoding.UTF8.GetString(line.ToArray()).TrimEnd('\r');
        }

        private static string Escape(string value) =>
            (value ?? "").Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n").Replace(":", "\\c");

        private static string Unescape(string value) =>
            value.Replace("\\r", "\r").Replace("\\n", "\n").Replace("\\c", ":").Replace("\\\\", "\\");

        private class Frame
        {
            public string Command;
            public readonly Dictionary<string, string> Headers = new Dictionary<string, string>();
            public byte[] Body;
            public string Header(string name) => Headers.TryGetValue(name, out var v) ? v : null;
        }
    }

    internal class Session : ISession
    {
        private readonly Connection connection;

        internal Session(Connection connection) => this.connection = connection;

        public ITopic GetTopic(string name) => new Topic(name);

        public IMessageProducer CreateProducer(IDestination destination) => new MessageProducer(connection, (Topic)destination);

        public IMessageConsumer CreateConsumer(IDestination destination) => connection.Subscribe(((Topic)destination).Address);

        public ITextMessage CreateTextMessage(string text) => new TextMessage(text);
    }

    internal class Topic : ITopic
    {
        public Topic(string name) => TopicName = name;
        public string TopicName { get; }
        internal string Address => "/topic/" + TopicName;
    }

    internal class MessageProducer : IMessageProducer
    {
        private readonly Connection connection;
        private readonly Topic topic;

        internal MessageProducer(Connection connection, Topic topic)
        {
            this.connection = connection;
            this.topic = topic;
        }

        /// <summary>
        /// Only text messages can be sent because other types fail the cast. NMS producers accept
        /// any message type.
        /// </summary>
        public void Send(IMessage message) => connection.Send(topic.Address, ((ITextMessage)message).Text);
    }

    internal class MessageConsumer : IMessageConsumer
    {
        public event MessageListener Listener;

        internal void Deliver(IMessage message) => Listener?.Invoke(message);
    }

    internal class TextMessage : ITextMessage
    {
        public TextMessage(string text) => Text = text;
        public string Text { get; }
    }

    internal class BytesMessage : IBytesMessage
    {
        private readonly byte[] body;
        private int position;

        public BytesMessage(byte[] body) => this.body = body;

        public long BodyLength => body.Length;

        public int ReadBytes(byte[] buffer)
        {
            var count = Math.Min(buffer.Length, body.Length - position);
            Array.Copy(body, position, buffer, 0, count);
            position += count;
            return count;
        }

        public void Reset() => position = 0;
    }
}
