// Stand-in for the Apache.NMS package (not served by any registry here): only the members that
// Mirolor.Sipp's ActiveMqSippClient calls. The transport is in ActiveMQ.cs beside this file.
using System;

namespace Apache.NMS
{
    public delegate void ExceptionListener(Exception exception);

    public delegate void MessageListener(IMessage message);

    public enum AcknowledgementMode { AutoAcknowledge }

    public interface IConnection
    {
        event ExceptionListener ExceptionListener;
        void Start();
        void Stop();
        void Close();
        ISession CreateSession(AcknowledgementMode mode);
    }

    public interface ISession
    {
        ITopic GetTopic(string name);
        IMessageProducer CreateProducer(IDestination destination);
        IMessageConsumer CreateConsumer(IDestination destination);
        ITextMessage CreateTextMessage(string text);
    }

    public interface IDestination { }

    public interface ITopic : IDestination
    {
        string TopicName { get; }
    }

    public interface IMessageProducer
    {
        void Send(IMessage message);
    }

    public interface IMessageConsumer
    {
        event MessageListener Listener;
    }

    public interface IMessage { }

    public interface ITextMessage : IMessage
    {
        string Text { get; }
    }

    public interface IBytesMessage : IMessage
    {
        long BodyLength { get; }
        int ReadBytes(byte[] buffer);
        void Reset();
    }

    public class NMSException : Exception
    {
        public NMSException(string message) : base(message) { }
        public NMSException(string message, Exception inner) : base(message, inner) { }
    }

    public class IllegalStateException : NMSException
    {
        public IllegalStateException(string message) : base(message) { }
    }
}
