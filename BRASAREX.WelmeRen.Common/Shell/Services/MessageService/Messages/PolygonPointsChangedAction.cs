/*
 * Immutable message carrying one INode. A null node throws ArgumentNullException at construction,
 * so receivers can use Node directly.
 */
using System;
using BRASAREX.WelmeRen.Common.Annotations;
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages
{
    public sealed class PolygonPointsChangedAction : Message
    {
        public INode Node { get; }

        public PolygonPointsChangedAction([NotNull] INode node)
        {
            Node = node ?? throw new ArgumentNullException(nameof(node));
        }
    }
}
