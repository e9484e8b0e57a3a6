/*
 * Presents a rib's start-node coordinates and its segment view models for editing, in the user's
 * display units. Each coordinate getter turns the node's stored screen location and elevation into
 * north/east values through the geolocation service, then into display units. Each setter goes the
 * other way: it converts the new value and the other two current values back to internal units,
 * builds a screen point with ScreenXY and stores it on the node. It then refreshes the first
 * segment view model and re-renders the node and every rib attached to it. The visibility
 * properties pick which input group the view shows from the global add-rib mode.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class RibCoordinatesPropsVM : ViewModelBase
    {
        /// <summary>
        /// Filled once by PopulateSegments from the constructor; outside code sees it only through
        /// the read-only Segments wrapper.
        /// </summary>
        private readonly SmartCollection<RibSegmentVM> _segments = new SmartCollection<RibSegmentVM>();

        public RibCoordinatesPropsVM(IRib rib)
        {
            // A null rib is rejected here, before PopulateSegments reads Rib.Segments.
            Rib = rib ?? throw new ArgumentNullException(nameof(rib));
            PopulateSegments();
        }

        public IRib Rib { get; private set; }

        /// <summary>
        /// Each read makes a new read-only wrapper around the same backing collection, so changes
        /// to _segments still show through it.
        /// </summary>
        public ReadOnlyObservableCollection<RibSegmentVM> Segments => new ReadOnlyObservableCollection<RibSegmentVM>(_segments);

        /// <summary>
        /// Read from RibOptions.Default on every access rather than cached, so the visibility
        /// properties follow the current option value.
        /// </summary>
        public AddRibModes CurrentMode => RibOptions.Default.AddRibMode;

        public Double StartNodeX
        {
            get
            {
                var node = Rib.FromNode;
                // NorthEast maps the stored screen location plus elevation to map coordinates; X
                // is taken from that result.
                var value = IoC.Geolocation.NorthEast(node.Location, node.Elevation).X;
                return IoC.UnitDisplayValue(ElevationQuantity.IdValue, value).Value;
            }
            set
            {
                // The other two coordinates come back from their getters in display units, so they
                // are converted too and all three ScreenXY inputs share internal units.
                value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
                var Y = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeY).Value;
                var Z = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeZ).Value;
                Point referencePoint = IoC.Geolocation.ScreenXY(new Point(value, Y), Z);

                var fromNode = Rib.FromNode;
                fromNode.Location = referencePoint;

                // Only the first segment view model is refreshed; the null-conditional call skips
                // this when the rib has no segments.
                _segments.FirstOrDefault()?.Refresh();
                fromNode.Render(false);

                // Ribs attached to the moved node share it, so each one recomputes its geometry
                // before it is drawn again.
                foreach (var adjacentRib in fromNode.AdjacentRibs)
                {
                    adjacentRib.UpdateGeometry();
                    adjacentRib.Render(false);
                }

                RaisePropertyChanged(nameof(StartNodeX));
            }
        }
        
        public Double StartNodeY
        {
            get
            {
                var node = Rib?.FromNode;
                var value = IoC.Geolocation.NorthEast(node.Location, node.Elevation).Y;
                return IoC.UnitDisplayValue(ElevationQuantity.IdValue, value).Value;
            }
            set
            {
                var X = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeX).Value;
                // Converted to internal units the same way as in the StartNodeX setter.
                value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
                var Z = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeZ).Value;
                Point referencePoint = IoC.Geolocation.ScreenXY(new Point(X, value), Z);

                var fromNode = Rib.FromNode;
                fromNode.Location = referencePoint;

                _segments.FirstOrDefault()?.Refresh();
                fromNode.Render(false);

                foreach (var adjacentRib in fromNode.AdjacentRibs)
                {
                    adjacentRib.UpdateGeometry();
                    adjacentRib.Render(false);
                }

                RaisePropertyChanged(nameof(StartNodeX));
            }
        }

        public Double StartNodeZ
        {
            get
            {
                var elevation = Rib.FromNode.Elevation;
                return IoC.UnitDisplayValue(ElevationQuantity.IdValue, elevation).Value;
            }
            set
            {
                value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
                // X and Y are read here while the node still has its old elevation, so they are
                // the current map position, which ScreenXY then places at the new elevation.
                var X = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeX).Value;
                var Y = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeY).Value;
                Point referencePoint = IoC.Geolocation.ScreenXY(new Point(X, Y), value);

                var fromNode = Rib.FromNode;
                fromNode.Location = referencePoint;
                // Elevation is stored as well as Location, because the screen point depends on it
                // and later NorthEast calls read it.
                fromNode.Elevation = value;

                _segments.FirstOrDefault()?.Refresh();
                fromNode.Render(false);

                foreach (var adjacentRib in fromNode.AdjacentRibs)
                {
                    adjacentRib.UpdateGeometry();
                    adjacentRib.Render(false);
                }

                RaisePropertyChanged(nameof(StartNodeX));
            }
        }

        /// <summary>
        /// The unit text and digit count use the same elevation quantity as the conversions, so
        /// bound values and their labels agree.
        /// </summary>
        public string CoordinatesUnit => IoC.UnitStr(ElevationQuantity.IdValue);
        public int CoordinatesDigitsAfterComma => IoC.DigitsAfterComma(ElevationQuantity.IdValue);

        private void PopulateSegments()
        {
            // The collection is cleared and refilled while its change notifications are suspended.
            _segments.SuspendCollectionChangeNotification();
            _segments.Clear();
            // Builds one RibSegmentVM for each rib segment, in the rib's order, and passes this
            // view model to each.
            _segments.AddRange(Rib.Segments.Select(s => new RibSegmentVM(s, this)));
        }
        
        /// <summary>
        /// For example, in XYZ mode this is Visible and LengthAzimuthDipVisibility is Collapsed; in
        /// any other mode both are Collapsed.
        /// </summary>
        public Visibility XYZVisibility
            => CurrentMode != AddRibModes.XYZ ? Visibility.Collapsed : Visibility.Visible;

        public Visibility LengthAzimuthDipVisibility
            => CurrentMode != AddRibModes.LengthAzimuthDip ? Visibility.Collapsed : Visibility.Visible;
    }
}
