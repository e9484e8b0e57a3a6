/*
 * Sets the scheme's horizontal scale so that the distance between two end nodes equals a given
 * length in meters. It then scales the vertical distortion by the same ratio and broadcasts an
 * ApplyProjectionSettingsMessage. The previous scale is stored on execute, and undo reverses both
 * the scale and the distortion change.
 */
namespace BRASAREX.SchemaEditor
{
    using System;
    using System.Windows;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages;

    internal class SetScaleByNodesCommand : SceneCommandBase
    {
        public double OldScale { get; private set; }

        public IRibEndNode FromNode { get; private set; }

        public IRibEndNode ToNode { get; private set; }

        public double LengthInMeters { get; private set; }

        public SetScaleByNodesCommand(IRibEndNode fromNode, IRibEndNode toNode, double lengthInMeters)
        {
            if (fromNode is null)
            {
                throw new ArgumentNullException("fromNode");
            }
            if (toNode is null)
            {
                throw new ArgumentNullException("toNode");
            }
            // Zero or negative lengths are rejected, since the scale is derived from this length.
            if (lengthInMeters <= 0d)
            {
                throw new ArgumentOutOfRangeException("lengthInMeters");
            }

            FromNode = fromNode;
            ToNode = toNode;
            LengthInMeters = lengthInMeters;
        }

        public override string DisplayName =>
            IoC.LanguageIsEnglish ? "Setting the actual scale" : "Задание физического масштаба на схеме";

        protected override bool ExecuteInternal()
        {
            if (IoC.Geolocation is null)
            {
                return false;
            }

            // The same node, or nodes under one unit apart, are refused before any state is
            // touched, so OldScale is set only on a run that goes ahead.
            if (FromNode == ToNode)
            {
                return false;
            }

            if (FromNode.Location.DistanceIsLessThan(ToNode.Location, 1d))
            {
                return false;
            }

            OldScale = IoC.Geolocation.ScaleXY;
            IoC.Geolocation.SetScaleXY(FromNode.Location, FromNode.Elevation, ToNode.Location, ToNode.Elevation, LengthInMeters);

            // Keeps the vertical scale in step with the horizontal one: if ScaleXY goes from 2 to
            // 4, OZDistortion is doubled, e.g. 1 becomes 2.
            IoC.Geolocation.OZDistortion *= IoC.Geolocation.ScaleXY / OldScale;
            IoC.MessageMediator.Send(new ApplyProjectionSettingsMessage(default));

            return true;
        }

        protected override void UndoInternal()
        {
            if (IoC.Geolocation is null)
            {
                return;
            }

            // Undo puts back ScaleXY and the vertical distortion, then reapplies the projection settings.
            IoC.Geolocation.OZDistortion *= OldScale / IoC.Geolocation.ScaleXY;
            // ScaleXY is reset only after the distortion line, because that line needs the current
            // scale; with the numbers above, 2 × (2 / 4) gives back 1.
            IoC.Geolocation.ScaleXY = OldScale;
            IoC.MessageMediator.Send(new ApplyProjectionSettingsMessage(default));
        }
    }
}
