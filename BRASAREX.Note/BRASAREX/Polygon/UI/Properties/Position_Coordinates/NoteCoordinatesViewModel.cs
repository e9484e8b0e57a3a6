/*
 * Shows a selected node's position as three editable numbers in display units. X and Y are the
 * node's north/east coordinates, taken from its screen location and elevation, and Z is its
 * elevation. Each setter converts the edited value back to internal units and re-reads the other
 * two through their getters. It then rewrites the node's screen location and elevation together
 * and raises the change.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Polygon.UI.Properties.Position_Coordinates
{
    public sealed class NoteCoordinatesViewModel : ViewModelBase
    {
        readonly INode[] _editedNodes;
        INode Node { get; }
        readonly bool _isStartInitializer = true;

        public double StartNodeZ
        {
            // The elevation is stored in internal units and converted for display on every read.
            get => IoC.UnitDisplayValue(ElevationQuantity.IdValue, Node.Elevation).Value;
            set
            {
                value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
                // The other two coordinates are read before ResetNodeLocation changes the node, so
                // they keep their current values.
                var x = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeX).Value;
                var y = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeY).Value;
                ResetNodeLocation(x, y, value);
                RaisePropertyChanged(nameof(StartNodeZ));
            }
        }

        public double StartNodeX
        {
            get
            {
                // X and Y come from the node's screen location projected at its current elevation,
                // so a change in elevation alone can shift them.
                var x = IoC.Geolocation.NorthEast(Node.Location, Node.Elevation).X;
                return IoC.UnitDisplayValue(ElevationQuantity.IdValue, x).Value;
            }
            set
            {
                value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
                var y = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeY).Value;
                var z = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeZ).Value;
                ResetNodeLocation(value, y, z);
                RaisePropertyChanged(nameof(StartNodeX));
            }
        }

        public double StartNodeY
        {
            get
            {
                var x = IoC.Geolocation.NorthEast(Node.Location, Node.Elevation).Y;
                return IoC.UnitDisplayValue(ElevationQuantity.IdValue, x).Value;
            }
            set
            {
                var x = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeX).Value;
                value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
                var z = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeZ).Value;
                ResetNodeLocation(x, value, z);
                RaisePropertyChanged(nameof(StartNodeY));
            }
        }

        /// <summary>
        /// All three coordinates use the elevation quantity's unit and precision.
        /// </summary>
        public string CoordinatesUnit => IoC.UnitStr(ElevationQuantity.IdValue);
        public int CoordinatesDigitsAfterComma => IoC.DigitsAfterComma(ElevationQuantity.IdValue);

        public AddRibModes CurrentMode => RibOptions.Default.AddRibMode;

        public NoteCoordinatesViewModel(INode node)
        {
            // Construction fails unless the node is already selected.
            if (!node.IsSelected)
                throw new Exception("node not selected");
            Node = node;

            // Assigning through the setter re-applies the node's current position and triggers a
            // render. This needs Node to be set first.
            StartNodeZ = IoC.UnitDisplayValue(ElevationQuantity.IdValue, Node.Elevation).Value;
        }

        void ResetNodeLocation(Double x, Double y, Double z)
        {
            // Converts north/east back to a screen point at elevation z, so location and elevation
            // are written as a consistent pair.
            Point xy = IoC.Geolocation.ScreenXY(new Point(x, y), z);
            Node.Location = xy;
            Node.Elevation = z;
            (Node as IVisualObject).Render();
        }
        public void UpdateCoordinate()
        {
        }
    }
}
