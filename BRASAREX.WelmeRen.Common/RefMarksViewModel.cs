/*
 * View model that edits the position of one or more node reference marks in display units. The
 * last mark supplies the values every getter returns. X and Y assignments move only that mark,
 * while a new elevation goes to every edited mark, each keeping its own north/east position.
 * ResetRefMarkLocation turns a north/east point and elevation into the mark's Location, stores the
 * elevation and re-renders it. The constructor assigns no coordinate, so building this view model
 * moves and renders nothing.
 */
using System;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common.Annotations;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Common
{
    public class RefMarksViewModel : ViewModelBase
    {
        private readonly INodeRefMark[] _editedRefMarks;
        /// <summary>
        /// True only until the constructor finishes; while it is true the Z setter re-places just
        /// RefMark, with no equality check.
        /// </summary>
        private readonly bool _isStartInitializer = true;

        /// <summary>
        /// Private; the last of the edited marks.
        /// </summary>
        INodeRefMark RefMark { get; }
        public double StartNodeZ
        {
            get
            {
                var coordinate = IoC.UnitDisplayValue(ElevationQuantity.IdValue, RefMark.Elevation);
                return coordinate.Value;
            }
            set
            {
                if (_isStartInitializer)
                {
                    double convertToInternalValueElevation = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
                    double convertedToInternalValueX = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeX).Value;
                    double convertedToInternalValueY = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeY).Value;
                    ResetRefMarkLocation(RefMark, convertedToInternalValueX, convertedToInternalValueY, convertToInternalValueElevation);
                }
                else
                {
                    // An assignment equal to the shown elevation (display units) returns early, with
                    // no rendering and no PropertyChanged.
                    if (Math.Abs(StartNodeZ - value) < double.Epsilon)
                        return;

                    // Only exact equality returns early above, since double.Epsilon is the
                    // smallest positive double. Because the check uses RefMark's elevation alone,
                    // entering RefMark's current elevation leaves the other marks at theirs. From
                    // here on, value is internal.
                    value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
                    foreach (var refMark in _editedRefMarks)
                    {
                        if (RefMark == refMark)
                        {
                            double convertedToInternalValueX = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeX).Value;
                            double convertedToInternalValueY = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeY).Value;
                            ResetRefMarkLocation(refMark, convertedToInternalValueX, convertedToInternalValueY, value);
                        }
                        else
                        {
                            // A mark other than RefMark keeps its own north/east X and Y. They are
                            // read at its current elevation and passed through display units and
                            // back before the new elevation is set.
                            double tempXStartNode = IoC.Geolocation.NorthEast(refMark.Location, refMark.Elevation).X;
                            double xStartNodeDisplayValue = IoC.UnitDisplayValue(ElevationQuantity.IdValue, tempXStartNode).Value;
                            double tempYStartNode = IoC.Geolocation.NorthEast(refMark.Location, refMark.Elevation).Y;
                            double yStartNodeDisplayValue = IoC.UnitDisplayValue(ElevationQuantity.IdValue, tempYStartNode).Value;
                            double convertedToInternalValueX = IoC.UnitInternalValue(ElevationQuantity.IdValue, xStartNodeDisplayValue).Value;
                            double convertedToInternalValueY = IoC.UnitInternalValue(ElevationQuantity.IdValue, yStartNodeDisplayValue).Value;
                            ResetRefMarkLocation(refMark, convertedToInternalValueX, convertedToInternalValueY, value);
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
                double temp = IoC.Geolocation.NorthEast(RefMark.Location, RefMark.Elevation).X;
                var coordinate = IoC.UnitDisplayValue(ElevationQuantity.IdValue, temp);
                return coordinate.Value;
            }
            set
            {
                // The mark's current Y and Z are read back before it moves, so only X changes; the
                // Y setter does the same for X and Z.
                double convertToInternalValueX = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
                double convertedToInternalValueY = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeY).Value;
                double convertedToInternalValueZ = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeZ).Value;
                ResetRefMarkLocation(RefMark, convertToInternalValueX, convertedToInternalValueY, convertedToInternalValueZ);
                RaisePropertyChanged(nameof(StartNodeX));
            }
        }

        public double StartNodeY
        {
            get
            {
                double temp = IoC.Geolocation.NorthEast(RefMark.Location, RefMark.Elevation).Y;
                var coordinate = IoC.UnitDisplayValue(ElevationQuantity.IdValue, temp);
                return coordinate.Value;
            }
            set
            {
                double convertToInternalValueX = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeX).Value;
                double convertedToInternalValueY = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
                double convertedToInternalValueZ = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeZ).Value;
                ResetRefMarkLocation(RefMark, convertToInternalValueX, convertedToInternalValueY, convertedToInternalValueZ);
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

        public RefMarksViewModel([NotNull] INodeRefMark[] refMarks)
        {
            // Last throws on an empty array, so at least one mark is needed.
            _editedRefMarks = refMarks ?? throw new ArgumentNullException(nameof(refMarks));
            RefMark = refMarks.Last();
            _isStartInitializer = false;
        }
        private void ResetRefMarkLocation(INodeRefMark refMark, double x, double y, double z)
        {
            var location = IoC.Geolocation.ScreenXY(new Point(x, y), z);
            refMark.Location = location;
            refMark.Elevation = z;
            refMark.Render(true);
        }

        public void UpdateCoordinate(double x, double y, double z)
        {
            StartNodeX = x;
            StartNodeY = y;
            StartNodeZ = z;
        }

        /// <summary>
        /// X is set first, then Y, which reads the X just set, then Z, which reads both and spreads
        /// the elevation over all edited marks. With two marks and (1, 2, 3), only the last mark
        /// moves to X 1, Y 2, and both get elevation 3 unless the last already had it.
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
