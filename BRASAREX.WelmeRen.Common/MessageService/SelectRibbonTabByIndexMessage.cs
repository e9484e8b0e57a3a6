/*
 * Immutable message carrying one integer index for mediator subscribers, stored as given without
 * range checks.
 */
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.WelmeRen.Common.MessageService
{
    public sealed class SelectRibbonTabByIndexMessage : Message
    {
        public int Index { get; }

        public SelectRibbonTabByIndexMessage(int index)
        {
            Index = index;
        }
    }
}
