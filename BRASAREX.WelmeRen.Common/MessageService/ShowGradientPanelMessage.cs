/*
 * Immutable message carrying one Guid for mediator subscribers; the id is stored as given,
 * unchecked.
 */
using System;
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.WelmeRen.Common.MessageService
{
    public class ShowGradientPanelMessage : Message
    {
        public Guid Id { get; }

        public ShowGradientPanelMessage(Guid id)
        {
            Id = id;
        }
    }
}
