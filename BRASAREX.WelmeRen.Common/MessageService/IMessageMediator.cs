/*
 * Disposable mediator: subscribers register an Action on Message, unsubscribe by the same
 * subscriber object, and messages are sent.
 */
using System;

namespace BRASAREX.WelmeRen.Common.MessageService
{
    public interface IMessageMediator : IDisposable
    {
        void Subscribe(Action<Message> action, object subscriber);
        void Unsubscribe(object subscriber);
        void Send(Message message);
    }
}
