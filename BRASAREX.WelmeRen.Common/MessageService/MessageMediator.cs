/*
 * Process-wide publish/subscribe hub. Handlers are registered as (action, owner) pairs, Send
 * delivers each message to every registered action, and receivers filter by message type
 * themselves. The single instance is created on first access to Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.WelmeRen.Common.MessageService
{
    public sealed class MessageMediator: IMessageMediator, IDisposable
    {
        #region Singleton

        public static IMessageMediator Instance => _instance ?? (_instance = new MessageMediator()); 

        static IMessageMediator _instance;

        #endregion

        #region Fields

        readonly SynchronizedCollection<ValueTuple<Action<Message>, object>> _subscribers =
            new SynchronizedCollection<ValueTuple<Action<Message>, object>>();

        #endregion

        MessageMediator()
        {

        }

        public void Subscribe(Action<Message> action, object subscriber)
        {
            // A pair already present, with the same delegate and the same owner, is not added
            // again, so it is never called twice per message.
            if (!_subscribers.Contains((action, subscriber)))
            {
                _subscribers.Add((action, subscriber));
            }
        }

        /// <summary>
        /// Removes every pair owned by subscriber; an unknown subscriber is ignored.
        /// </summary>
        public void Unsubscribe(object subscriber)
        {
            while (true)
            {
                ValueTuple<Action<Message>, object> subscriberToRemove = _subscribers.FirstOrDefault(s => s.Item2 == subscriber);
                (Action<Message>, object) tuple = subscriberToRemove;
                // No matching owner yields the default tuple, which ends the loop once all of the
                // owner's pairs are gone.
                if (tuple.Item1 == null && tuple.Item2 == null)
                {
                    return;
                }
                if (!_subscribers.Remove(subscriberToRemove))
                {
                    throw new InvalidOperationException();
                }
            }
        }

        public void Send(Message message)
        {
            // Takes a snapshot first, so handlers may subscribe or unsubscribe during delivery; an
            // exception from one handler stops delivery to the rest.
            ValueTuple<Action<Message>, object>[] actions = _subscribers.ToArray();
            for (int i = 0; i < actions.Length; i++)
            {
                actions[i].Item1(message);
            }
        }

        public void Dispose()
        {
            _subscribers.Clear();
        }
    }
}
