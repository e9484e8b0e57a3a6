/*
 * Exposes one airway segment for editing: the end node's north-east coordinates and elevation in
 * display units, plus read-only length, azimuth and dip. Setting X, Y or Z converts the value to
 * internal units and moves the end node through MoveEndNode. That method redraws the affected
 * airways and raises change notifications for all six values. SegmentAzimuth is also used on its
 * own for any segment.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Сегмент выработки в разделе координат: координаты его конечного узла (в единицах показа)
    /// и длина, азимут, наклон.
    /// </summary>
    internal class RibSegmentVM : ViewModelBase
    {
        public RibSegmentVM(IRibSegment segment, RibCoordinatesPropsVM owner)
        {
            Segment = segment ?? throw new ArgumentNullException(nameof(segment));
            // May be null; CreatedRibSegmentVM passes none.
            Owner = owner;
        }

        public IRibSegment Segment { get; }

        public RibCoordinatesPropsVM Owner { get; }

        public double X
        {
            get => EndPoint().X;
            // Only X changes; Y and elevation keep their current internal values.
            set => MoveEndNode(IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value, InternalEndPoint().Y, Segment.ToNode.Elevation);
        }

        public double Y
        {
            get => EndPoint().Y;
            set => MoveEndNode(InternalEndPoint().X, IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value, Segment.ToNode.Elevation);
        }

        public double Z
        {
            get => IoC.UnitDisplayValue(ElevationQuantity.IdValue, Segment.ToNode.Elevation).Value;
            set => MoveEndNode(InternalEndPoint().X, InternalEndPoint().Y, IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value);
        }

        /// <summary>
        /// Converted with the same unit as the coordinates.
        /// </summary>
        public double Length => IoC.UnitDisplayValue(ElevationQuantity.IdValue, Segment.Length).Value;

        /// <summary>
        /// Degrees, rounded to two decimal places.
        /// </summary>
        public double Azimuth => Math.Round(SegmentAzimuth(Segment).FromRadiansToDegrees(), 2);

        /// <summary>
        /// Passed through without conversion.
        /// </summary>
        public double Dip => Segment.Dip;

        public void Refresh()
        {
            RaisePropertyChanged(nameof(X));
            RaisePropertyChanged(nameof(Y));
            RaisePropertyChanged(nameof(Z));
            RaisePropertyChanged(nameof(Length));
            RaisePropertyChanged(nameof(Azimuth));
            RaisePropertyChanged(nameof(Dip));
        }

        /// <summary>
        /// Азимут сегмента, рад: от севера по часовой стрелке, по координатам север-восток его узлов.
        /// </summary>
        internal static double SegmentAzimuth(IRibSegment segment)
        {
            var from = IoC.Geolocation.NorthEast(segment.FromNode.Location, segment.FromNode.Elevation);
            var to = IoC.Geolocation.NorthEast(segment.ToNode.Location, segment.ToNode.Elevation);
            // Atan2 of the east and north differences gives the angle from north toward east. For
            // example, a pure westward step (dx −1, dy 0) yields −π/2, which is shifted to 3π/2,
            // so the result always lies in [0, 2π).
            var azimuth = Math.Atan2(to.X - from.X, to.Y - from.Y);
            return azimuth < 0 ? azimuth + 2 * Math.PI : azimuth;
        }

        private Point InternalEndPoint() => IoC.Geolocation.NorthEast(Segment.ToNode.Location, Segment.ToNode.Elevation);

        private Point EndPoint()
        {
            var point = InternalEndPoint();
            // Both north-east coordinates are shown in the elevation quantity's display unit.
            return new Point(IoC.UnitDisplayValue(ElevationQuantity.IdValue, point.X).Value, IoC.UnitDisplayValue(ElevationQuantity.IdValue, point.Y).Value);
        }

        /// <summary>
        /// Переносит конечный узел сегмента и перерисовывает выработки при нём.
        /// </summary>
        private void MoveEndNode(double x, double y, double elevation)
        {
            var node = Segment.ToNode;
            // The screen location is computed from the new north-east point and elevation, and the
            // elevation is also stored on the node.
            node.Location = IoC.Geolocation.ScreenXY(new Point(x, y), elevation);
            node.Elevation = elevation;
            node.Render(false);
            // An end node redraws every airway meeting at it; any other node type redraws only
            // this segment's airway.
            var ribs = node is IRibEndNode endNode ? endNode.AdjacentRibs : new[] { Segment.Rib };
            foreach (var rib in ribs)
            {
                rib.UpdateGeometry();
                rib.Render(false);
            }
            // Notifies all values, since moving one coordinate can change length, azimuth and dip.
            Refresh();
        }
    }
}
