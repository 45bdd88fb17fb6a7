// Stand-in for Apache.NMS: the messaging interfaces used here (connection, session, topic, producer, consumer, text message with properties).
using System;
using System.Collections.Generic;

namespace Apache.NMS
{
    public enum AcknowledgementMode { AutoAcknowledge, DupsOkAcknowledge, ClientAcknowledge, Transactional }

    public enum MsgDeliveryMode { Persistent, NonPersistent }

    public delegate void MessageListener(IMessage message);

    public interface IPrimitiveMap
    {
        object this[string key] { get; set; }
        bool Contains(object key);
    }

    public interface IMessage
    {
        IPrimitiveMap Properties { get; }
    }

    public interface ITextMessage : IMessage
    {
        string Text { get; set; }
    }

    public interface IDestination { }

    public interface ITopic : IDestination
    {
        string TopicName { get; }
    }

    public interface IMessageProducer : IDisposable
    {
        MsgDeliveryMode DeliveryMode { get; set; }
        void Send(IMessage message);
        void Close();
    }

    public interface IMessageConsumer : IDisposable
    {
        event MessageListener Listener;
        void Close();
    }

    public interface ISession : IDisposable
    {
        ITextMessage CreateTextMessage();
        ITopic GetTopic(string name);
        IMessageProducer CreateProducer(IDestination destination);
        IMessageConsumer CreateConsumer(IDestination destination);
        void Close();
    }

    public interface IConnection : IDisposable
    {
        ISession CreateSession(AcknowledgementMode acknowledgementMode);
        void Start();
        void Close();
    }

    public class PrimitiveMap : IPrimitiveMap
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public object this[string key]
        {
            get { object value; return _values.TryGetValue(key, out value) ? value : null; }
            set { _values[key] = value; }
        }

        public bool Contains(object key) { return _values.ContainsKey(key as string ?? ""); }
    }
}

namespace Apache.NMS.Util
{
    public static class SessionUtil
    {
        /// <summary>Takes "topic://name" or a plain name.</summary>
        public static ITopic GetTopic(ISession session, string topicName)
        {
            return session.GetTopic(topicName.StartsWith("topic://") ? topicName.Substring(8) : topicName);
        }
    }
}
