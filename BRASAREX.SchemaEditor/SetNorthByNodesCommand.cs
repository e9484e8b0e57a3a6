/*
 * Turns the scheme's ground rotation so that the line between two end nodes defines north, using
 * the geolocation service. Execute records the current rotation angle and lets the service compute
 * the new angle from both nodes' locations and elevations. It then broadcasts that angle in an
 * ApplyProjectionSettingsMessage and refreshes the scene. Undo writes the old angle back and
 * refreshes.
 */
namespace BRASAREX.SchemaEditor
{
    using System;
    using System.Windows;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages;

    internal class SetNorthByNodesCommand : SceneCommandBase
    {
        public double OldAngle { get; private set; }

        public IRibEndNode FromNode { get; private set; }

        public IRibEndNode ToNode { get; private set; }

        public SetNorthByNodesCommand(
            IRibEndNode fromNode,
            IRibEndNode toNode)
        {
            if (fromNode is null)
            {
                throw new ArgumentNullException("fromNode");
            }
            if (toNode is null)
            {
                throw new ArgumentNullException("toNode");
            }

            FromNode = fromNode;
            ToNode = toNode;
        }

        public override string DisplayName =>
            IoC.LanguageIsEnglish ? "Setting the north direction" : "Задание направления на север";

        protected override bool ExecuteInternal()
        {
            if (IoC.Geolocation is null)
            {
                return false;
            }

            // Refused when both arguments are the same node or lie less than one unit apart; in
            // those cases the old angle is not overwritten.
            if (FromNode == ToNode)
            {
                return false;
            }

            if (FromNode.Location.DistanceIsLessThan(ToNode.Location, 1d))
            {
                return false;
            }

            OldAngle = IoC.Geolocation.GroundRotationAngle;

            IoC.Geolocation.SetGroundRotationAngle(FromNode.Location, FromNode.Elevation, ToNode.Location, ToNode.Elevation);

            // The angle is read back after the service sets it, because the message must carry the
            // computed value.
            double newAngleRotation = IoC.Geolocation.GroundRotationAngle;
            IoC.MessageMediator.Send(new ApplyProjectionSettingsMessage(default, newAngleRotation));

            IoC.Scene.Refresh();

            return true;
        }

        protected override void UndoInternal()
        {
            if (IoC.Geolocation is null)
            {
                return;
            }

            // Undo sets the angle property directly and refreshes, without sending the projection
            // message that Execute sends.
            IoC.Geolocation.GroundRotationAngle = OldAngle;

            IoC.Scene.Refresh();
        }
    }
}
