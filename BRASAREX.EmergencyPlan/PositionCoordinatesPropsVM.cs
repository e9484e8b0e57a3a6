/*
 * Exposes a selected node's position as X, Y and Z in display units for the coordinates editor. X
 * and Y are read by converting the node's screen location and elevation to north-east coordinates.
 * Each setter converts its own value and the other two current coordinates to internal units,
 * recomputes the screen location with ScreenXY, updates the node and re-renders it. All three
 * coordinates use the ElevationQuantity unit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using Point = System.Windows.Point;

namespace BRASAREX.EmergencyPlan
{
    public class PositionCoordinatesPropsVM : ViewModelBase
    {
        private readonly PositionCoordinatesProps _layout;
        private readonly bool isCreated;

        public INode Node { get; private set; }

        public PositionCoordinatesPropsVM(INode node, PositionCoordinatesProps layout)
        {
            // For a node that is not selected the constructor returns early, which leaves Node
            // null and isCreated false, so the StartNodeZ setter does nothing.
            if (!node.IsSelected) return;
            Node = node ?? throw new ArgumentNullException(nameof(node));
            _layout = layout;
            isCreated = true;
            // Assigning the current elevation back to itself recomputes Node.Location from the
            // node's coordinates and elevation, then re-renders the node.
            StartNodeZ = StartNodeZ;
        }

        public string CoordinatesUnit => IoC.UnitStr(ElevationQuantity.IdValue);

        public int CoordinatesDigitsAfterComma => IoC.DigitsAfterComma(ElevationQuantity.IdValue);

        public AddRibModes CurrentMode => RibOptions.Default.AddRibMode;

        public double StartNodeX
        {
            get
            {
                // NorthEast turns the screen location at the node's elevation into north-east
                // coordinates; the X component is taken and shown in display units.
                var startNodeX = IoC.Geolocation.NorthEast(Node.Location, Node.Elevation).X;
                return IoC.UnitDisplayValue(ElevationQuantity.IdValue, startNodeX, roundValue: true).Value;
            }
            set
            {
                value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value, roundValue: true).Value;
                // The other coordinates come from their getters in display units, so they are
                // converted back before ScreenXY, which maps the north-east point at the given
                // elevation to a screen location.
                var startNodeY = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeY, roundValue: true).Value;
                var startNodeZ = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeZ, roundValue: true).Value;
                Point newLocation = IoC.Geolocation.ScreenXY(new Point(value, startNodeY), startNodeZ);
                Node.Location = newLocation;
                Node.X = value;
                Node.Render(forceRefresh: false);
                RaisePropertyChanged(nameof(StartNodeX));
            }
        }

        public double StartNodeY
        {
            get
            {
                var startNodeY = IoC.Geolocation.NorthEast(Node.Location, Node.Elevation).Y;
                return IoC.UnitDisplayValue(ElevationQuantity.IdValue, startNodeY, roundValue: true).Value;
            }
            set
            {
                var startNodeX = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeX, roundValue: true).Value;
                value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value, roundValue: true).Value;
                var startNodeZ = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeZ, roundValue: true).Value;
                Point newLocation = IoC.Geolocation.ScreenXY(new Point(startNodeX, value), startNodeZ);
                Node.Location = newLocation;
                Node.Y = value;
                Node.Render(forceRefresh: false);
                RaisePropertyChanged(nameof(StartNodeY));
            }
        }

        public double StartNodeZ
        {
            get
            {
                var startNodeZ = Node.Elevation;
                return IoC.UnitDisplayValue(ElevationQuantity.IdValue, startNodeZ, roundValue: true).Value;
            }
            set
            {
                // Skips the write on an instance built for an unselected node.
                if (!isCreated)
                    return;

                value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value, roundValue: true).Value;
                var startNodeX = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeX, roundValue: true).Value;
                var startNodeY = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeY, roundValue: true).Value;
                Point newLocation = IoC.Geolocation.ScreenXY(new Point(startNodeX, startNodeY), value);
                Node.Location = newLocation;
                Node.Elevation = value;
                Node.Render(forceRefresh: false);
                RaisePropertyChanged(nameof(StartNodeZ));
            }
        }

        public void UpdateCoordinate()
        {
            // These setters take display units, so the current display values are assigned here.
            StartNodeX = StartNodeX;
            StartNodeY = StartNodeY;
            StartNodeZ = StartNodeZ;
            // Refreshes the editor layout after the node has moved.
            _layout.UpdateLayout();
        }
    }
}
