/*
 * Immutable message carrying one Guid for mediator subscribers, stored as given without checks.
 */
using System;
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.WelmeRen.Common.MessageService
{
    public class ShowMineSectionPanelMessage : Message
    {
        public Guid Id { get; }

        public ShowMineSectionPanelMessage(Guid id)
        {
            Id = id;
        }
    }
}
