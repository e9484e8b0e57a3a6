/*
 * A view model for the panel used while AddRibAlgorithm.Default draws a rib. It mirrors the rib's
 * segments as a list that ends in one blank entry, and exposes the start node's X, Y and Z in
 * display units. Before a rib exists, these coordinates read and write the algorithm's corrected
 * mouse location and start elevation. Afterwards they move the rib's from-node and re-render every
 * rib attached to it. Algorithm events rebuild or refresh the list. Finish, Cancel and
 * DeleteLastSegment send synthetic Enter, Escape and right-button events to the current algorithm.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    class RibCreationPanelVM : ViewModelBase
    {
        /// <summary>
        /// Holds one view model per segment of the added rib, in order, plus a trailing blank entry
        /// created by AddEmptySegment.
        /// </summary>
        private readonly SmartCollection<CreatedRibSegmentVM> _segments = new SmartCollection<CreatedRibSegmentVM>();
        private IRib _addedRib;
        private bool _startNodeXIsFocused;

        private RelayCommand _finishCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _deleteLastSegmentCommand;

        public RibCreationPanelVM()
        {
            PopulateSegments();

            // When the rib being built changes, the list is rebuilt, focus moves to the last real
            // segment and the start coordinates are re-read.
            AddRibAlgorithm.Default.AddedRibChanged += (o, e) => {
                PopulateSegments();
                PlaceFocusOnLastSegment();
                RaisePropertyChanged(nameof(StartNodeX));
                RaisePropertyChanged(nameof(StartNodeY));
                RaisePropertyChanged(nameof(StartNodeZ));
            };

            AddRibAlgorithm.Default.LastRibSegmentChanged += (o, e) => {
                RefreshLastSegment();
            };

            // With no rib yet, the start point follows the mouse. Only X and Y are raised because
            // Z comes from the stored start elevation, not the mouse.
            AddRibAlgorithm.Default.MouseMove += (o, e) => {
                if (AddedRib == null) {
                    RaisePropertyChanged(nameof(StartNodeX));
                    RaisePropertyChanged(nameof(StartNodeY));
                }
            };

            // focus
            InvokeOnIdle(() => StartNodeXIsFocused = true);
        }

        /// <summary>
        /// Each command is created on first access and cached in its field.
        /// </summary>
        public ICommand FinishCommand => _finishCommand ?? (_finishCommand = new RelayCommand(args => Finish()));
        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(args => Cancel()));
        public ICommand DeleteLastSegmentCommand => _deleteLastSegmentCommand ?? (_deleteLastSegmentCommand = new RelayCommand(args => DeleteLastSegment()));

        public IRib AddedRib
        {
            get => _addedRib;
            // Switching the rib switches where the start coordinates come from, so all three are
            // re-announced.
            private set {
                _addedRib = value;
                RaisePropertyChanged(nameof(StartNodeX));
                RaisePropertyChanged(nameof(StartNodeY));
                RaisePropertyChanged(nameof(StartNodeZ));
            }
        }

        /// <summary>
        /// A new read-only wrapper is built on each access, but every wrapper shows the same
        /// underlying list.
        /// </summary>
        public ReadOnlyObservableCollection<CreatedRibSegmentVM> Segments => new ReadOnlyObservableCollection<CreatedRibSegmentVM>(_segments);

        public double StartNodeX
        {
            get {
                var node = AddedRib?.FromNode;
                // Without a rib, the point is the current algorithm's corrected mouse location at
                // the start elevation, defaulting to 0. Otherwise it is the from-node's location
                // and elevation. Either is converted to north-east coordinates and then to display
                // units of the elevation quantity.
                var screenPt = node == null ? IoC.Geolocation.NorthEast(IoC.Algorithm.Current.CorrectedMouseLocation, AddRibAlgorithm.Default.StartNodeElevation ?? 0) : IoC.Geolocation.NorthEast(node.Location, node.Elevation);
                return IoC.UnitDisplayValue(ElevationQuantity.IdValue, screenPt.X).Value;
            }
            set {
                // The new X is taken back to internal units. Y and Z are read in display units and
                // converted back too, and ScreenXY turns north-east plus elevation into a screen
                // point.
                value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
                double y = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeY).Value;
                double z = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeZ).Value; // elevation unchanged
                Point pt = IoC.Geolocation.ScreenXY(new Point(value, y), z);
                if (AddedRib == null) {
                    // Before a rib exists, moving the start point means moving the algorithm's
                    // corrected mouse location.
                    AddRibAlgorithm.Default.CorrectedMouseLocation = pt;
                }
                else {
                    var startNode = AddedRib.FromNode;
                    startNode.Location = pt;
                    // Only the first segment view model is refreshed, since it is the one that
                    // begins at the moved node.
                    _segments.FirstOrDefault()?.Refresh();
                    startNode.Render();

                    // Each rib touching the node has its geometry recomputed before rendering, so
                    // it follows the new position.
                    foreach (var adjacentRib in startNode.AdjacentRibs) {
                        adjacentRib.UpdateGeometry();
                        adjacentRib.Render();
                    }
                }

                // Only the X setter sets the algorithm's MouseMoveIsSuspended flag, and only while
                // the X field has focus.
                if (StartNodeXIsFocused)
                    AddRibAlgorithm.Default.MouseMoveIsSuspended = true;

                RaisePropertyChanged(nameof(StartNodeX));
            }
        }

        public bool StartNodeXIsFocused
        {
            get => _startNodeXIsFocused;
            set {
                _startNodeXIsFocused = value;
                RaisePropertyChanged(nameof(StartNodeXIsFocused));
            }
        }

        public double StartNodeY
        {
            get {
                var node = AddedRib?.FromNode;
                var screenPt = node == null ? IoC.Geolocation.NorthEast(IoC.Algorithm.Current.CorrectedMouseLocation, AddRibAlgorithm.Default.StartNodeElevation ?? 0) : IoC.Geolocation.NorthEast(node.Location, node.Elevation);
                return IoC.UnitDisplayValue(ElevationQuantity.IdValue, screenPt.Y).Value;
            }
            set {
                double x = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeX).Value;
                value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
                double z = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeZ).Value; // elevation unchanged
                Point pt = IoC.Geolocation.ScreenXY(new Point(x, value), z);
                if (AddedRib == null) {
                    AddRibAlgorithm.Default.CorrectedMouseLocation = pt;
                }
                else {
                    var startNode = AddedRib.FromNode;
                    startNode.Location = pt;
                    _segments.FirstOrDefault()?.Refresh();
                    startNode.Render();

                    foreach (var adjacentRib in startNode.AdjacentRibs) {
                        adjacentRib.UpdateGeometry();
                        adjacentRib.Render();
                    }
                }

                RaisePropertyChanged(nameof(StartNodeX));
            }
        }

        public double StartNodeZ
        {
            get {
                var node = AddedRib?.FromNode;
                // Before a rib exists, Z is the stored start elevation, or 0 when none is set.
                if (node == null)
                    return IoC.UnitDisplayValue(ElevationQuantity.IdValue, AddRibAlgorithm.Default.StartNodeElevation ?? 0.0).Value;
                return IoC.UnitDisplayValue(ElevationQuantity.IdValue, node.Elevation).Value;
            }
            set {
                // X and Y are read through their getters at the old elevation and then projected
                // with the new one. The north-east position stays fixed while the screen point is
                // recomputed.
                value = IoC.UnitInternalValue(ElevationQuantity.IdValue, value).Value;
                // x y untouched
                double x = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeX).Value;
                double y = IoC.UnitInternalValue(ElevationQuantity.IdValue, StartNodeY).Value;

                Point pt = IoC.Geolocation.ScreenXY(new Point(x, y), value);
                if (AddedRib == null) {
                    AddRibAlgorithm.Default.CorrectedMouseLocation = pt;
                    // Both values are stored so the getters, which read the start elevation,
                    // report the new Z.
                    AddRibAlgorithm.Default.StartNodeElevation = value;
                }
                else {
                    var startNode = AddedRib.FromNode;
                    startNode.Location = pt;
                    // The node's elevation is set alongside its location because ScreenXY used the
                    // new elevation.
                    startNode.Elevation = value;
                    _segments.FirstOrDefault()?.Refresh();
                    startNode.Render();

                    foreach (var adjacentRib in startNode.AdjacentRibs) {
                        adjacentRib.UpdateGeometry();
                        adjacentRib.Render();
                    }
                }

                RaisePropertyChanged(nameof(StartNodeX));
            }
        }

        /// <summary>
        /// The unit text and digit count come from the elevation quantity, the same one used for
        /// all coordinate conversions.
        /// </summary>
        public string CoordinatesUnit => IoC.UnitStr(ElevationQuantity.IdValue);
        public int CoordinatesDigitsAfterComma => IoC.DigitsAfterComma(ElevationQuantity.IdValue);

        private void PopulateSegments()
        {
            // Reads null when the algorithm has no added rib, and also when Default is null.
            AddedRib = AddRibAlgorithm.Default?.AddedRib;
            // Existing segment view models are discarded and rebuilt rather than updated in place.
            _segments.Clear();

            if (AddedRib != null) {
                _segments.AddRange(AddedRib.Segments.Select(s => new CreatedRibSegmentVM(this, s)));
            }

            // A blank trailing entry is added even when there is no rib, so the list is never
            // empty.
            AddEmptySegment();
        }

        private void PlaceFocusOnLastSegment()
        {
            // Skips the trailing blank entry. If no real segment exists, focus stays where it is.
            var lastSegmentVM = _segments.LastOrDefault(s => s.Segment != null);
            if (lastSegmentVM == null) return;

            // Deferred to ContextIdle priority. Start-X focus is cleared, then the length field or
            // the X field is focused depending on the mode. Any other mode focuses nothing.
            InvokeOnIdle(() => {
                StartNodeXIsFocused = false;
                if (CurrentMode == AddRibModes.LengthAzimuthDip)
                    lastSegmentVM.LengthIsFocused = true;
                else if (CurrentMode == AddRibModes.XYZ)
                    lastSegmentVM.XIsFocused = true;
            });
        }

        /// <summary>
        /// Read from RibOptions.Default on every access rather than cached.
        /// </summary>
        internal AddRibModes CurrentMode => RibOptions.Default.AddRibMode;
        public Visibility XYZVisibility => CurrentMode == AddRibModes.XYZ ? Visibility.Visible : Visibility.Collapsed;
        public Visibility LengthAzimuthDipVisibility => CurrentMode == AddRibModes.LengthAzimuthDip ? Visibility.Visible : Visibility.Collapsed;

        internal void InvokeOnIdle(Action action)
        {
            // Without a running Application there is no dispatcher, so the action runs at once on
            // the calling thread.
            if (Application.Current != null) {
                Application.Current.Dispatcher.BeginInvoke(new Action(() => action()), System.Windows.Threading.DispatcherPriority.ContextIdle, null);
            }
            else {
                action();
            }
        }

        private void AddEmptySegment()
        {
            var segmentVM = new CreatedRibSegmentVM(this, segment: null);
            // When the blank entry creates a segment, a fresh blank entry is appended, so the list
            // keeps exactly one at its end.
            segmentVM.Created += (o, e) => {
                AddEmptySegment();
            };
            _segments.Add(segmentVM);
        }

        private void RefreshLastSegment()
        {
            // Picks the last entry holding a real segment, passing over the trailing blank one.
            var s = _segments.LastOrDefault(x => x.Segment != null);
            if (s != null) {
                s.Refresh();
            }
        }

        private void Finish()
        {
            // simulate Enter key
            var ea = new AlgorithmKeyEventArgs { Key = Key.Enter };
            // Whatever Enter means to the current algorithm is what finishing does here.
            IoC.Algorithm.Current.OnKeyDown(ea);
        }

        private void Cancel()
        {
            // simulate Esc key
            var ea = new AlgorithmKeyEventArgs { Key = Key.Escape };
            // Whatever Escape means to the current algorithm is what cancelling does here.
            IoC.Algorithm.Current.OnKeyDown(ea);
        }

        /// <summary>
        /// Удаляет последний сегмент в вариантах CenterLengthAzimuthDip и HeadingXYZ.
        /// </summary>
        private void DeleteLastSegment()
        {
            // simulate right mouse down
            var ea = new AlgorithmMouseEventArgs { RightButton = MouseButtonState.Pressed };
            // The right-button press is routed through the current algorithm's mouse-down
            // handling.
            IoC.Algorithm.Current.OnMouseDown(ea);
            // Mouse moves are suspended afterwards, the same flag the X setter sets while its
            // field has focus.
            AddRibAlgorithm.Default.MouseMoveIsSuspended = true;
        }
    }
}
