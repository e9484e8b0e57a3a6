/*
 * Backs one row of the airway-building panel. With a segment, the row shows that segment's end
 * point and edits it through a RibSegmentVM. Without one, it holds typed values and turns them
 * into a new segment. Create feeds the add-rib algorithm the same input as mouse clicks: a press
 * at the start coordinates when no airway is being added yet, then a press at the computed end
 * point. The start coordinates and the build mode come from the owning RibCreationPanelVM, and
 * Created tells listeners once the segment exists.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Строка панели построения выработки: готовый сегмент (координаты его конца, длина, азимут, наклон)
    /// или, без сегмента, строка ввода следующего сегмента, который строится по длине, азимуту и наклону
    /// либо по координатам X, Y, Z его конца.
    /// </summary>
    internal class CreatedRibSegmentVM : ViewModelBase
    {
        /// <summary>
        /// Supplies the start node coordinates and the current input mode that Create reads.
        /// </summary>
        private readonly RibCreationPanelVM _owner;
        /// <summary>
        /// Set only when a segment was passed in. Whether it is present decides if the properties
        /// read and write the segment or the private input fields.
        /// </summary>
        private readonly RibSegmentVM _segmentVM;
        /// <summary>
        /// Input-row values in display units and degrees, used only while the row has no segment.
        /// </summary>
        private double _x, _y, _z, _length, _azimuth, _dip;
        private bool _lengthIsFocused;
        private bool _xIsFocused;
        private RelayCommand _createCommand;

        public CreatedRibSegmentVM(RibCreationPanelVM owner, IRibSegment segment)
        {
            _owner = owner ?? throw new ArgumentNullException(nameof(owner));
            Segment = segment;
            if (segment != null)
                _segmentVM = new RibSegmentVM(segment, null);
        }

        public IRibSegment Segment { get; }

        /// <summary>
        /// Строка стала сегментом выработки.
        /// </summary>
        public event EventHandler Created;

        /// <summary>
        /// X, Y and Z go to the segment view model when there is one, which moves the segment's end
        /// node; otherwise they just store the typed value.
        /// </summary>
        public double X { get => _segmentVM?.X ?? _x; set { if (_segmentVM != null) _segmentVM.X = value; else _x = value; } }

        public double Y { get => _segmentVM?.Y ?? _y; set { if (_segmentVM != null) _segmentVM.Y = value; else _y = value; } }

        public double Z { get => _segmentVM?.Z ?? _z; set { if (_segmentVM != null) _segmentVM.Z = value; else _z = value; } }

        /// <summary>
        /// Length, Azimuth and Dip read from the segment when there is one, but their setters
        /// always write the input fields, which only Create uses.
        /// </summary>
        public double Length { get => _segmentVM?.Length ?? _length; set => _length = value; }

        public double Azimuth { get => _segmentVM?.Azimuth ?? _azimuth; set => _azimuth = value; }

        public double Dip { get => _segmentVM?.Dip ?? _dip; set => _dip = value; }

        /// <summary>
        /// Raises a change notification on every set, including when the value is unchanged.
        /// </summary>
        public bool LengthIsFocused
        {
            get => _lengthIsFocused;
            set
            {
                _lengthIsFocused = value;
                RaisePropertyChanged(nameof(LengthIsFocused));
            }
        }

        public bool XIsFocused
        {
            get => _xIsFocused;
            set
            {
                _xIsFocused = value;
                RaisePropertyChanged(nameof(XIsFocused));
            }
        }

        /// <summary>
        /// Строит сегмент по введённым значениям строки ввода (как щелчки мыши в алгоритме добавления).
        /// </summary>
        public ICommand CreateCommand => _createCommand ?? (_createCommand = new RelayCommand(args => Segment == null, args => Create()));

        /// <summary>
        /// Re-reads the segment's values first, then notifies all six bound properties so the row
        /// follows the segment.
        /// </summary>
        public void Refresh()
        {
            _segmentVM?.Refresh();
            RaisePropertyChanged(nameof(X));
            RaisePropertyChanged(nameof(Y));
            RaisePropertyChanged(nameof(Z));
            RaisePropertyChanged(nameof(Length));
            RaisePropertyChanged(nameof(Azimuth));
            RaisePropertyChanged(nameof(Dip));
        }

        private void Create()
        {
            var algorithm = AddRibAlgorithm.Default;
            // Start coordinates are converted from display units to internal ones; all three use
            // the elevation quantity's unit.
            double startX = IoC.UnitInternalValue(ElevationQuantity.IdValue, _owner.StartNodeX).Value;
            double startY = IoC.UnitInternalValue(ElevationQuantity.IdValue, _owner.StartNodeY).Value;
            double startZ = IoC.UnitInternalValue(ElevationQuantity.IdValue, _owner.StartNodeZ).Value;

            // Без выработки первый щелчок ставит её начальный узел в заданные координаты начала.
            if (algorithm.AddedRib == null)
                Click(IoC.Geolocation.ScreenXY(new Point(startX, startY), startZ));
            // If the first click did not start an airway, nothing is built and Created is not
            // raised.
            if (algorithm.AddedRib == null)
                return;

            // Последний сегмент следует за мышью, так что сегмент строится от его начала.
            var fromNode = algorithm.AddedRib.Segments.Last().FromNode;
            // North-east coordinates of the start node: X grows east and Y grows north, matching
            // RibSegmentVM.SegmentAzimuth.
            var from = IoC.Geolocation.NorthEast(fromNode.Location, fromNode.Elevation);
            double x, y, z;
            if (_owner.CurrentMode == AddRibModes.LengthAzimuthDip)
            {
                double length = IoC.UnitInternalValue(ElevationQuantity.IdValue, _length).Value;
                double azimuth = _azimuth.FromDegreesToRadians();
                double dip = _dip.FromDegreesToRadians();
                // Azimuth is measured clockwise from north and dip upward from the horizontal. For
                // example, length 100, azimuth 90° and dip 0 give x = from.X + 100, y ≈ from.Y and
                // z equal to the start elevation.
                x = from.X + length * Math.Cos(dip) * Math.Sin(azimuth);
                y = from.Y + length * Math.Cos(dip) * Math.Cos(azimuth);
                z = fromNode.Elevation + length * Math.Sin(dip);
            }
            else
            {
                // In coordinate mode the typed values are absolute end coordinates, converted from
                // display units.
                x = IoC.UnitInternalValue(ElevationQuantity.IdValue, _x).Value;
                y = IoC.UnitInternalValue(ElevationQuantity.IdValue, _y).Value;
                z = IoC.UnitInternalValue(ElevationQuantity.IdValue, _z).Value;
            }

            // The press fixes the end node, and afterwards the last segment starts at that new
            // node. Its elevation is therefore set to z explicitly before the geometry is updated
            // and redrawn.
            Click(IoC.Geolocation.ScreenXY(new Point(x, y), z));
            algorithm.AddedRib.Segments.Last().FromNode.Elevation = z;
            algorithm.AddedRib.UpdateGeometry();
            algorithm.AddedRib.Render();
            Created?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Stores the point as the add-rib algorithm's corrected mouse location, then sends a
        /// left-button press there to whichever algorithm is current. Finally it sets the add-rib
        /// algorithm's MouseMoveIsSuspended flag.
        /// </summary>
        private static void Click(Point location)
        {
            AddRibAlgorithm.Default.CorrectedMouseLocation = location;
            IoC.Algorithm.Current.OnMouseDown(new AlgorithmMouseEventArgs { LeftButton = MouseButtonState.Pressed, MouseLocation = location });
            AddRibAlgorithm.Default.MouseMoveIsSuspended = true;
        }
    }
}
