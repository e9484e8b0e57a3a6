/*
 * Immutable message carrying a layer Guid to mediator subscribers; the value is stored as given,
 * unchecked.
 */
using System;
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.WelmeRen.Common.MessageService
{
    public sealed class ShowLayerEditPropertiesDialogMessage: Message
    {
        public Guid LayerId { get; }

        public ShowLayerEditPropertiesDialogMessage(Guid layerId)
        {
            LayerId = layerId;
        }
    }
}
