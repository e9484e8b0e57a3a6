/*
 * Presents a selected node's position as X, Y and Z in display units, using the elevation
 * quantity's unit for all three axes. Getters take the node's screen location through
 * Geolocation.NorthEast and convert to display units. Each setter converts the new value and the
 * other two current getter values back to internal units. It then calls ResetNodeLocation, which
 * maps X and Y back to a screen point, stores location and elevation, and re-renders the node.
 */
namespace BRASAREX.Grid.UI.Position_Coordinates
{
    using System;
    using System.Windows;

    using BRASAREX.WelmeRen.Common;

    public sealed class GridCoordinatesViewModel : ViewModelBase
    {
        /// <summary>
        /// Set once in the constructor; every getter and setter reads or moves this node.
        /// </summary>
        private INode Node { get; }

        public double StartNodeZ
        {
            get => IoC.UnitDisplayValue(ElevationQuantity.IdValue, Node.Elevation, true).Value;
            set
            {
                // The getters return display units, so the new value and both sibling values are
                // converted to internal units before the node is moved. Mixing units would
                // misplace it.
                value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value, true).Value;
                var nodeX = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeX, true).Value;
                var nodeY = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeY, true).Value;
                this.ResetNodeLocation(nodeX, nodeY, value);
                RaisePropertyChanged(nameof(StartNodeZ));
            }
        }

        public double StartNodeX
        {
            // X is taken from the north-east conversion of the stored screen location at the
            // node's elevation. It is then shown in the elevation unit, like Y and Z.
            get => IoC.UnitDisplayValue(ElevationQuantity.IdValue, IoC.Geolocation.NorthEast(Node.Location, Node.Elevation).X, true).Value;
            set
            {
                value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value, true).Value;
                var nodeY = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeY, true).Value;
                var nodeZ = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeZ, true).Value;
                this.ResetNodeLocation(value, nodeY, nodeZ);
                RaisePropertyChanged(nameof(StartNodeX));
            }
        }

        public double StartNodeY
        {
            get => IoC.UnitDisplayValue(ElevationQuantity.IdValue, IoC.Geolocation.NorthEast(Node.Location, Node.Elevation).Y, true).Value;
            set
            {
                // Same conversion as the other setters in a different order; each coordinate is
                // still converted exactly once.
                var nodeX = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeX, true).Value;
                value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value, true).Value;
                var nodeZ = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeZ, true).Value;
                this.ResetNodeLocation(nodeX, value, nodeZ);
                RaisePropertyChanged(nameof(StartNodeY));
            }
        }

        /// <summary>Gets the coordinates unit.</summary>
        /// <value>The coordinates unit.</value>
        public string CoordinatesUnit => IoC.UnitStr(ElevationQuantity.IdValue);

        /// <summary>Gets the coordinates digits after comma.</summary>
        /// <value>The coordinates digits after comma.</value>
        public int CoordinatesDigitsAfterComma => IoC.DigitsAfterComma(ElevationQuantity.IdValue);
        
        /// <summary>Gets the RIB mode.</summary>
        /// <value>The RIB mode.</value>
        public AddRibModes CurrentMode => RibOptions.Default.AddRibMode;

        public GridCoordinatesViewModel(INode node)
        {
            // A plain Exception rejects an unselected node before any state is set.
            if (!node.IsSelected) throw new Exception("node not selected");
            Node = node;
            // Assigning through the setter relocates and redraws the node once on creation,
            // passing the current elevation in display units, as the setter expects.
            StartNodeZ = StartNodeZ;
        }

        private void ResetNodeLocation(double x, double y, double z)
        {
            // Turns the internal-unit X/Y at elevation z into the screen location that the node
            // stores.
            var newPos = IoC.Geolocation.ScreenXY(new Point(x, y), z);
            Node.Location = newPos;
            Node.Elevation = z;
            // Redraws the node after both location and elevation are updated.
            Node.Render(false);
        }

        public void UpdateCoordinate()
        {
        }
    }
}
