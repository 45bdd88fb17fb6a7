// Stand-in for DevExpress.Mvvm: Messenger that delivers a sent message to the recipients registered for its type and token.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Mvvm
{
    public interface IMessenger
    {
        void Register<TMessage>(object recipient, object token, Action<TMessage> action);
        void Send<TMessage>(TMessage message, object token);
        void Unregister(object recipient);
        void Unregister<TMessage>(object recipient, object token, Action<TMessage> action);
    }

    /// <summary>
    /// A message goes to every registration whose message type is the type it is sent as and whose
    /// token equals the token it is sent with (no token matches only registrations without one).
    /// </summary>
    public class Messenger : IMessenger
    {
        private static IMessenger _default;

        public static IMessenger Default
        {
            get { return _default ?? (_default = new Messenger()); }
            set { _default = value; }
        }

        private class Registration
        {
            public object Recipient;
            public object Token;
            public Type MessageType;
            public Delegate Action;
        }

        private readonly List<Registration> _registrations = new List<Registration>();

        public void Register<TMessage>(object recipient, object token, Action<TMessage> action)
        {
            if (recipient == null) throw new ArgumentNullException(nameof(recipient));
            if (action == null) throw new ArgumentNullException(nameof(action));
            lock (_registrations)
                _registrations.Add(new Registration { Recipient = recipient, Token = token, MessageType = typeof(TMessage), Action = action });
        }

        public void Send<TMessage>(TMessage message, object token)
        {
            List<Registration> targets;
            lock (_registrations)
                targets = _registrations.Where(r => r.MessageType == typeof(TMessage) && Equals(r.Token, token)).ToList();
            foreach (var r in targets)
                ((Action<TMessage>)r.Action)(message);
        }

        public void Unregister(object recipient)
        {
            lock (_registrations)
                _registrations.RemoveAll(r => ReferenceEquals(r.Recipient, recipient));
        }

        /// <summary>A null token or action matches any.</summary>
        public void Unregister<TMessage>(object recipient, object token, Action<TMessage> action)
        {
            lock (_registrations)
                _registrations.RemoveAll(r => ReferenceEquals(r.Recipient, recipient) && r.MessageType == typeof(TMessage)
                    && (token == null || Equals(r.Token, token)) && (action == null || Equals(r.Action, action)));
        }
    }

    public static class MessengerExtensions
    {
        public static void Register<TMessage>(this IMessenger messenger, object recipient, Action<TMessage> action)
        {
            messenger.Register(recipient, null, action);
        }

        public static void Send<TMessage>(this IMessenger messenger, TMessage message)
        {
            messenger.Send(message, null);
        }

        public static void Unregister<TMessage>(this IMessenger messenger, object recipient)
        {
            messenger.Unregister<TMessage>(recipient, null, null);
        }

        public static void Unregister<TMessage>(this IMessenger messenger, object recipient, Action<TMessage> action)
        {
            messenger.Unregister(recipient, null, action);
        }
    }
}
