// Stand-in for Apache.NMS.ActiveMQ: an in-process broker per broker URI that delivers each message sent to a topic to every open consumer of that topic whose connection is started.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Apache.NMS.ActiveMQ
{
    public class PrefetchPolicy
    {
        public int TopicPrefetch { get; set; } = 1000;
    }

    public class ConnectionFactory
    {
        private static readonly Dictionary<string, Broker> Brokers = new Dictionary<string, Broker>();
        private readonly Broker _broker;

        public ConnectionFactory(string brokerUri)
        {
            var uri = new Uri(brokerUri);
            lock (Brokers)
            {
                if (!Brokers.TryGetValue(uri.ToString(), out _broker))
                    Brokers[uri.ToString()] = _broker = new Broker();
            }
        }

        public PrefetchPolicy PrefetchPolicy { get; set; } = new PrefetchPolicy();
        public long OptimizeAcknowledgeTimeOut { get; set; } = 300;

        public IConnection CreateConnection() { return new Connection(_broker); }

        public IConnection CreateConnection(string userName, string password) { return new Connection(_broker); }
    }

    internal class Broker
    {
        private readonly List<Consumer> _consumers = new List<Consumer>();

        public void Subscribe(Consumer consumer) { lock (_consumers) _consumers.Add(consumer); }

        public void Unsubscribe(Consumer consumer) { lock (_consumers) _consumers.Remove(consumer); }

        public void Publish(string topic, IMessage message)
        {
            Consumer[] receivers;
            lock (_consumers) receivers = _consumers.Where(c => c.Topic == topic).ToArray();
            foreach (var consumer in receivers) consumer.Deliver(message);
        }
    }

    internal class Topic : ITopic
    {
        public Topic(string name) { TopicName = name; }
        public string TopicName { get; }
    }

    internal class TextMessage : ITextMessage
    {
        public IPrimitiveMap Properties { get; } = new PrimitiveMap();
        public string Text { get; set; }
    }

    internal class Connection : IConnection
    {
        internal readonly Broker Broker;
        internal bool Started;
        private readonly List<Session> _sessions = new List<Session>();

        public Connection(Broker broker) { Broker = broker; }

        public ISession CreateSession(AcknowledgementMode acknowledgementMode)
        {
            var session = new Session(this);
            _sessions.Add(session);
            return session;
        }

        public void Start() { Started = true; }

        public void Close()
        {
            Started = false;
            _sessions.ToList().ForEach(s => s.Close());
        }

        public void Dispose() { Close(); }
    }

    internal class Session : ISession
    {
        private readonly Connection _connection;
        private readonly List<IDisposable> _members = new List<IDisposable>();

        public Session(Connection connection) { _connection = connection; }

        public ITextMessage CreateTextMessage() { return new TextMessage(); }

        public ITopic GetTopic(string name) { return new Topic(name); }

        public IMessageProducer CreateProducer(IDestination destination)
        {
            var producer = new Producer(_connection.Broker, ((ITopic)destination).TopicName);
            _members.Add(producer);
            return producer;
        }

        public IMessageConsumer CreateConsumer(IDestination destination)
        {
            var consumer = new Consumer(_connection, ((ITopic)destination).TopicName);
            _members.Add(consumer);
            _connection.Broker.Subscribe(consumer);
            return consumer;
        }

        public void Close()
        {
            _members.ForEach(m => m.Dispose());
            _members.Clear();
        }

        public void Dispose() { Close(); }
    }

    internal class Producer : IMessageProducer
    {
        private Broker _broker;
        private readonly string _topic;

        public Producer(Broker broker, string topic) { _broker = broker; _topic = topic; }

        public MsgDeliveryMode DeliveryMode { get; set; } = MsgDeliveryMode.Persistent;

        public void Send(IMessage message)
        {
            if (_broker == null) throw new InvalidOperationException("The producer is closed.");
            _broker.Publish(_topic, message);
        }

        public void Close() { _broker = null; }

        public void Dispose() { Close(); }
    }

    internal class Consumer : IMessageConsumer
    {
        private readonly Connection _connection;
        private Task _delivery = Task.FromResult(0);

        public Consumer(Connection connection, string topic) { _connection = connection; Topic = topic; }

        public string Topic { get; }

        public event MessageListener Listener;

        /// <summary>Delivered in order on a thread of its own, as a session's listener thread does.</summary>
        public void Deliver(IMessage message)
        {
            if (!_connection.Started) return;
            lock (this) _delivery = _delivery.ContinueWith(t => Listener?.Invoke(message), TaskScheduler.Default);
        }

        public void Close() { _connection.Broker.Unsubscribe(this); }

        public void Dispose() { Close(); }
    }
}
