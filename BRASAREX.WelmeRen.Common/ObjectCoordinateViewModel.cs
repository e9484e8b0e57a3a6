/*
 * View model that reads and writes the position of one or more scene nodes in display units.
 * Getters turn the last node's location and elevation into north/east X and Y and an elevation Z,
 * each converted with the elevation quantity's unit. Setters convert back to internal values, and
 * ResetNodeLocation maps them to a screen location, stores the elevation and re-renders the node.
 * X and Y setters move only that last node, while the Z setter gives every edited node the new
 * elevation and keeps each node's own X and Y.
 */
using BRASAREX.WelmeRen.Common.Annotations;
using BRASAREX.WelmeRen.Common;
using System;
using System.Linq;
using System.Windows;

namespace BRASAREX.WelmeRen.Common
{
    internal sealed class ObjectCoordinateViewModel : ViewModelBase
    {
        /// <summary>
        /// True only while the constructor runs; its StartNodeZ assignment then re-places Node
        /// without the equality check or the loop over all nodes.
        /// </summary>
        private readonly bool _isStartInitializer = true;
        private readonly INode[] _editedNodes;

        /// <summary>
        /// The last of the edited nodes; every getter reads it, and the X and Y setters move only
        /// it.
        /// </summary>
        public INode Node { get; }

        public double StartNodeZ
        {
            get
            {
                var coordinate = IoC.UnitDisplayValue(ElevationQuantity.IdValue, Node.Elevation);
                return coordinate.Value;
            }
            set
            {
                if (_isStartInitializer)
                {
                    double convertToInternalValue = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
                    double convertedToInternalValueX = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeX).Value;
                    double convertedToInternalValueY = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeY).Value;
                    ResetNodeLocation(Node, convertedToInternalValueX, convertedToInternalValueY, convertToInternalValue);
                }
                else
                {
                    // An assignment equal to the shown elevation (display units) returns early, with
                    // no rendering and no PropertyChanged.
                    if (Math.Abs(StartNodeZ - value) < double.Epsilon)
                        return;

                    // The check above passes only on exact equality, since double.Epsilon is the
                    // smallest positive double. It compares with Node's elevation alone, so
                    // entering the elevation Node already has leaves the other nodes at theirs.
                    // From here on, value is internal.
                    value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
                    foreach (var node in _editedNodes)
                    {
                        if (Node == node)
                        {
                            double convertedToInternalValueX = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeX).Value;
                            double convertedToInternalValueY = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeY).Value;
                            ResetNodeLocation(node, convertedToInternalValueX, convertedToInternalValueY, value);
                        }
                        else
                        {
                            // Any node other than Node keeps its own X and Y. They are read at its
                            // current elevation and converted to display units and back before the
                            // new elevation is applied.
                            double tempXStartNode = IoC.Geolocation.NorthEast(node.Location, node.Elevation).X;
                            double xStartNodeDisplayValue = IoC.UnitDisplayValue(ElevationQuantity.IdValue, tempXStartNode).Value;
                            double tempYStartNode = IoC.Geolocation.NorthEast(node.Location, node.Elevation).Y;
                            double yStartNodeDisplayValue = IoC.UnitDisplayValue(ElevationQuantity.IdValue, tempYStartNode).Value;
                            double convertedToInternalValueX = IoC.UnitInternalValue(ElevationQuantity.IdValue, xStartNodeDisplayValue).Value;
                            double convertedToInternalValueY = IoC.UnitInternalValue(ElevationQuantity.IdValue, yStartNodeDisplayValue).Value;
                            ResetNodeLocation(node, convertedToInternalValueX, convertedToInternalValueY, value);
                        }
                    }
                }

                RaisePropertyChanged(nameof(StartNodeZ));
            }
        }

        public double StartNodeX
        {
            get
            {
                double temp = IoC.Geolocation.NorthEast(Node.Location, Node.Elevation).X;
                var coordinate = IoC.UnitDisplayValue(ElevationQuantity.IdValue, temp);
                return coordinate.Value;
            }
            set
            {
                // Y and Z are read back from the node before it moves, so only X changes; the Y
                // setter does the same with X and Z.
                double convertToInternalValueX = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
                double convertedToInternalValueY = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeY).Value;
                double convertedToIntervalValueZ = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeZ).Value;
                ResetNodeLocation(Node, convertToInternalValueX, convertedToInternalValueY, convertedToIntervalValueZ);
                RaisePropertyChanged(nameof(StartNodeX));
            }
        }

        public double StartNodeY
        {
            get
            {
                double temp = IoC.Geolocation.NorthEast(Node.Location, Node.Elevation).Y;
                var coordinate = IoC.UnitDisplayValue(ElevationQuantity.IdValue, temp);
                return coordinate.Value;
            }
            set
            {
                double convertToInternalValueX = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeX).Value;
                double convertedToInternalValueY = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
                double convertedToInternalValueZ = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeZ).Value;
                ResetNodeLocation(Node, convertToInternalValueX, convertedToInternalValueY, convertedToInternalValueZ);
                RaisePropertyChanged(nameof(StartNodeY));
            }
        }

        public string CoordinatesUnit
        {
            get { return IoC.UnitStr(ElevationQuantity.IdValue); }
        }

        public int CoordinatesDigitsAfterComma
        {
            get { return IoC.DigitsAfterComma(ElevationQuantity.IdValue); }
        }

        public AddRibModes CurrentMode => RibOptions.Default.AddRibMode;

        public ObjectCoordinateViewModel([NotNull] INode[] editedNodes)
        {
            // Last throws on an empty array, so at least one node is required. The StartNodeZ
            // assignment runs while _isStartInitializer is still true and re-renders Node at its
            // current position.
            _editedNodes = editedNodes ?? throw new ArgumentNullException(nameof(editedNodes));
            Node = editedNodes.Last();
            StartNodeZ = IoC.UnitDisplayValue(ElevationQuantity.IdValue, Node.Elevation).Value;
            _isStartInitializer = false;
        }

        private void ResetNodeLocation(INode node, double x, double y, double z)
        {
            // ScreenXY maps the north/east point at elevation z to a Location, the form the
            // getters read back through NorthEast.
            var location = IoC.Geolocation.ScreenXY(new Point(x, y), z);
            node.Location = location;
            node.Elevation = z;
            node.Render(true);
        }

        public void UpdateCoordinate(double x, double y, double z)
        {
            StartNodeX = x;
            StartNodeY = y;
            StartNodeZ = z;
        }

        /// <summary>
        /// The order matters: X is set first, then Y, which reads the new X, then Z, which reads
        /// the new X and Y of Node and spreads the elevation. For three nodes and (10, 20, 5), only
        /// the last node moves to X 10, Y 20, while all three get Z 5 unless the last already had
        /// 5.
        /// </summary>
        public void UpdateCoordinate((double x, double y, double z) coordinates)
        {
            var (x, y, z) = coordinates;
            StartNodeX = x;
            StartNodeY = y;
            StartNodeZ = z;
        }
    }
}
