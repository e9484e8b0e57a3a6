/*
 * Five interactive scene-editing algorithms built on ActionAlgorithm, all sharing one lifecycle.
 * Start writes a prompt to the status bar. OnMouseMove hit-tests ribs or rib end nodes to update a
 * preview visual. A left-button OnMouseDown builds a command, executes and registers it, then
 * calls Finish. FinishOrCancel takes the preview off the scene. The north and scale algorithms are
 * two-click pickers: CurrentStage and _fromEndNode carry the first chosen end node into the second
 * click, and every class reaches the scene, navigator, status bar and clipboard through the static
 * IoC members.
 */
using System;
using System.Linq;
using System.Windows ;
using System.Windows.Input;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Adds an inner vertex to a rib at the clicked point, showing a blue circle at the pointer
    /// while it is over an editable rib.
    /// </summary>
    class AddRibInnerNodeAlgorithm : ActionAlgorithm
    {
        /// <summary>
        /// Returned by Id to identify this algorithm.
        /// </summary>
        public Guid IdValue = new Guid("5cc6e613-0df7-4817-83a9-5d3d167ed37e");
        /// <summary>
        /// Preview marker, added to the scene while hovering an editable rib and removed when the
        /// hover leaves or the algorithm ends.
        /// </summary>
        private CircleElement _blueCircle = new CircleElement
        {
            BackgroundColor = StandardColors.DesignerBlue
        };

        public override string Name
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Adding Vertex" : "Добавление вершины выработки";
            }
        }

        public override Guid Id
        {
            get { return IdValue;  }
        }

        public override bool ViewModesAreApplicable
        {
            get { return true; }
        }

        public override void Start()
        {
            base.Start();
            if (IoC.StatusBar != null)
            {
                IoC.StatusBar.Message = IoC.LanguageIsEnglish ? 
                    "Click at a place on an airway where the new vertex should be" :
                    "Щелкните в том месте выработки, где нужно добавить новую внутреннюю вершину";
            }
        }

        /// <summary>
        /// Each move hit-tests the visible rib under the pointer. With no rib, or a rib on a
        /// non-editable layer, the marker is removed; otherwise it is centred on the corrected
        /// mouse location with half the rib's thickness as radius, so a rib 6 thick gives a circle
        /// of radius 3.
        /// </summary>
        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);
            var rib = IoC.Navigator.HitTestVisibleRib(e);
            if (!CanAdd(rib))
            {
                IoC.Scene.RemoveVisualObject(_blueCircle);
                return;
            }
            _blueCircle.Location = CorrectedMouseLocation;
            _blueCircle.Radius = rib.Thickness / 2;
            IoC.Scene.AddVisualObject(_blueCircle);
            _blueCircle.Render(false);
        }

        /// <summary>
        /// Only the left button acts, and the rib is hit-tested again instead of reusing the hover
        /// result, so a click works only where the marker would show.
        /// </summary>
        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            var rib = IoC.Navigator.HitTestVisibleRib(e);
            if (!CanAdd(rib))
            {
                return;
            }
            // The vertex goes at the raw corrected mouse location, not a point projected onto the
            // rib, unlike the split algorithm below.
            var cmd = new AddRibInnerNodeCommand(rib, CorrectedMouseLocation);
            cmd.Execute();
            cmd.Register();
            // After the vertex is added, the rib becomes the selected object through a second,
            // separately registered command, and the algorithm then finishes.
            new SetSelectedObjectCommand(rib).Execute().Register();
            Finish();
        }

        /// <summary>
        /// Runs on both finish and cancel, so the marker never stays in the scene after the
        /// algorithm ends.
        /// </summary>
        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            base.FinishOrCancel();
            IoC.Scene.RemoveVisualObject(_blueCircle);
        }

        /// <summary>
        /// A rib qualifies only when it is non-null and its layer is editable; the null check comes
        /// first so Layer is never read from null.
        /// </summary>
        private bool CanAdd(IRib rib)
        {
            return rib != null && rib.Layer.IsEditable;
        }
    }

    /// <summary>
    /// Splits a rib at the point on it nearest the click, previewing that point with a circle in
    /// the default end-node colour.
    /// </summary>
    public class InsertSplitPointAlgorithm : ActionAlgorithm
    {
        /// <summary>
        /// Rib found by the last hit-test; it is overwritten on every move and every click.
        /// </summary>
        private IRib _selectedRib;
        private readonly CircleElement _ellipse = new CircleElement {BackgroundColor = RibEndNodeOptions.Default.DefaultColor};
             
        public Guid IdValue = new Guid("36f5f2a1-ed95-45d3-ae38-7d2727ccb3d4");

        public override string Name
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Splitting Airway" : "Вставка точки разрыва выработки";
            }
        }

        public override Guid Id => IdValue;

        public override bool ViewModesAreApplicable
        {
            get { return true; }
        }

        public override void Start()
        {
            base.Start();
            // The ellipse is put in the scene at start with its current location and radius; the
            // first mouse move either positions it or removes it again.
            IoC.Scene.AddVisualObject(_ellipse);
            if (IoC.StatusBar != null)
            {
                IoC.StatusBar.Message = IoC.LanguageIsEnglish ? 
                        "Click at a place on an airway where it should be split" :
                        "Щелкните в том месте выработки, где нужно поместить точку разрыва";
            }
        }

        /// <summary>
        /// Projects the mouse location onto the rib: ClosestSegment reports the nearest point
        /// through its out parameter, and only that point is used here.
        /// </summary>
        private System.Windows.Point RapturePoint(IRib rib, Point mouseLocation)
        {
            rib.ClosestSegment(mouseLocation, out Point point);
            return point;
        }

        private bool CanAdd(IRib rib)
        {
            return rib != null && rib.Layer.IsEditable;
        }

        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);
            _selectedRib = IoC.Navigator.HitTestVisibleRib(e);
            if (CanAdd(_selectedRib))
            {
                _ellipse.Location = RapturePoint(_selectedRib, CorrectedMouseLocation);
                // Radius is half the thickness plus 2, so the ring shows beyond the rib's edges; a
                // thickness of 6 gives radius 5.
                _ellipse.Radius = _selectedRib.Thickness / 2 + 2;
                IoC.Scene.AddVisualObject(_ellipse);
                _ellipse.Render(false);
            }
            else
            {
                IoC.Scene.RemoveVisualObject(_ellipse);
            }
        }

        /// <summary>
        /// The hit-test runs before the button check, so any button press refreshes _selectedRib,
        /// but only the left button splits.
        /// </summary>
        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);
            _selectedRib = IoC.Navigator.HitTestVisibleRib(e);
            if (!CanAdd(_selectedRib))
            {
                return;
            }
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // The split uses the projected point rather than the raw click, so it lies exactly
                // on the rib, matching the preview.
                var point = RapturePoint(_selectedRib, CorrectedMouseLocation);
                var cmd = new RibSplitCommand(_selectedRib, point);
                cmd.Execute();
                cmd.Register();
                Finish();
            }
        }

        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            base.FinishOrCancel();
            IoC.Scene.RemoveVisualObject(_ellipse);
        }
    }

    /// <summary>
    /// Pastes clipboard ribs and nodes so that the top-left of the clipboard contents' bounding
    /// area lands at the click, previewing that area with a rectangle that follows the pointer.
    /// </summary>
    public class PasteAlgorithm : ActionAlgorithm
    {
        public Guid IdValue = new Guid("b610249a-d8f0-4afc-b1a4-1a884ac1a29e");
        private readonly RectangleElement _rectangle = new RectangleElement();

        public override string Name
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Pasting" : "Вставка объектов из буфера";
            }
        }

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override void Start()
        {
            base.Start();
            // The size is set from the clipboard first; the location is then moved to the
            // navigator's mouse location so the preview starts under the pointer.
            SetClipboardObjectsPerimeter();
            IoC.Scene.AddVisualObject(_rectangle);

            _rectangle.Location = IoC.Navigator.MouseLocation;
            _rectangle.Render(false);
            if (IoC.StatusBar != null)
            {
                IoC.StatusBar.Message = IoC.LanguageIsEnglish ? 
                    "Click at a place where the clipboard objects should be inserted" :
                    "Щелкните в том месте, где нужно вставить объекты из буфера";
            }
        }

        /// <summary>
        /// Copies the bounding area of the clipboard's visual objects into the rectangle; when
        /// Objects is null the rectangle keeps its previous size and location.
        /// </summary>
        private void SetClipboardObjectsPerimeter()
        {
            if (IoC.Clipboard.Objects == null)
            {
                return;
            }
            var bounds = IoC.Scene.ContentArea(IoC.Clipboard.GetVisualObjects().ToArray());
            _rectangle.Location = bounds.Location;
            _rectangle.Width = bounds.Width;
            _rectangle.Height = bounds.Height;
        }

        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            // With nothing on the clipboard a click just ends the algorithm.
            if (IoC.Clipboard.Objects == null)
            {
                Finish();
                return;
            }
            // Only ribs and nodes are pasted, though every clipboard visual object still counts
            // toward the bounds used for the offset.
            var objectsToPasteWithTheirDescendants = IoC.Clipboard.GetVisualObjects().
                Where(o => o is IRib || o is INode).ToArray();

            var locationInScene = CorrectedMouseLocation;
            var clipboardObjectsBounds = IoC.Scene.ContentArea(IoC.Clipboard.GetVisualObjects().ToArray());
            // Offset is click minus bounds top-left: bounds at (100,50) and a click at (130,80)
            // move every pasted object by (30,30), keeping their layout relative to one another.
            var pastingObjectOffset = System.Windows.Point.Subtract(locationInScene, clipboardObjectsBounds.TopLeft);

            // All paste commands are gathered into one container that is executed and registered
            // as a single command.
            var cmdPasteContainer = new ContainerCommand((string)null);
            for (var i = 0; i < objectsToPasteWithTheirDescendants.Length; i++)
            {
                cmdPasteContainer.Add(new PasteCommand(objectsToPasteWithTheirDescendants[i], null, pastingObjectOffset));
            }
            cmdPasteContainer.Execute();
            cmdPasteContainer.Register();

            // A second registered container replaces the selection with the pasted objects,
            // clearing first and then adding.
            new ContainerCommand(IoC.LanguageIsEnglish? "Selecting the pasted objects": "Выделение вставленных объектов",
                new ClearSelectionCommand(),
                new AddSelectedObjectsCommand(objectsToPasteWithTheirDescendants.ToArray()))
                .Execute().Register();

            Finish();
        }

        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The rectangle's top-left follows the pointer, the same corner that becomes the paste
            // anchor on click.
            _rectangle.Location = CorrectedMouseLocation;
            _rectangle.Render(false);
        }

        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            base.FinishOrCancel();
            IoC.Scene.RemoveVisualObject(_rectangle);
            // The clipboard is cleared on finish and on cancel alike, so it is emptied after a
            // paste or an aborted one; the null-conditional covers a missing clipboard.
            IoC.Clipboard?.Clear();
        }
    }

    /// <summary>
    /// Sets north from an arrow between two end nodes: the first click fixes the tail on a node,
    /// the head then follows the pointer, and a click on a different node runs
    /// SetNorthByNodesCommand.
    /// </summary>
    class SetNorthDirectionAlgorithm: ActionAlgorithm
    {
        public Guid IdValue = new Guid("c6b6fd96-e1a5-4131-b4fb-a2ce0c19c701");
        internal enum Stages {SettingFromPoint, SettingToPoint}
        private readonly ArrowLine _arrowLine;
        /// <summary>
        /// End node chosen by the first click; hovering it is ignored, so it is not highlighted
        /// again.
        /// </summary>
        private IRibEndNode _fromEndNode;
        /// <summary>
        /// End node currently highlighted under the pointer; at most one is highlighted at a time.
        /// </summary>
        private IRibEndNode _highlightedEndNode;

        /// <summary>
        /// The arrow is built only when a render cache exists; otherwise _arrowLine stays null,
        /// every use below is guarded, and the nodes can still be picked without a drawn arrow.
        /// </summary>
        public SetNorthDirectionAlgorithm()
        {
            if (IoC.RenderCache != null)
            {
                _arrowLine = new ArrowLine
                {
                    StrokePen = IoC.RenderCache.Pen(IoC.RenderCache.SolidColorBrush(Colors.Black, 1), Conversions.FromMmToPixel(0.2)),
                    ArrowEnds = ArrowEnds.End,
                    IsArrowClosed = true,
                    ArrowAngle = 30,
                    ArrowLength = 3
                };
            }
        }

        public override string Name
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Setting North" : "Задание направления на север";
            }
        }

        public override Guid Id
        {
            get { return IdValue; }
        }

        internal Stages CurrentStage { get; private set; }

        public override void Start()
        {
            base.Start();
            CurrentStage = Stages.SettingFromPoint;
            if (IoC.StatusBar != null)
            {
                IoC.StatusBar.Message = IoC.LanguageIsEnglish ? 
                    "Click on some airway end node to start drawing an arrow pointing to the north" :
                    "Щелкните на конечный узел, чтобы задать начальную точку стрелки, указывающей направление на север";
            }
        }

        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Once the tail is fixed, the head tracks the corrected mouse location freely and does
            // not snap to nodes.
            if (_fromEndNode != null && _arrowLine != null)
            {
                _arrowLine.To = CorrectedMouseLocation;
                _arrowLine.Render(false);
            }
            
            var endNode = IoC.Navigator.HitTestVisibleRibEndNode(e);
            if (endNode != null)
            {
                if (endNode != _fromEndNode)
                {
                    HighlightEndNode(endNode);
                }
            }
            else
            {
                ClearHighlighting();
            }
        }

        /// <summary>
        /// Moving to a different node clears the old highlight before setting the new one; hovering
        /// the node already highlighted does nothing.
        /// </summary>
        private void HighlightEndNode(IRibEndNode ribEndNode)
        {
            if (ribEndNode != _highlightedEndNode)
            {
                ClearHighlighting();
                _highlightedEndNode = ribEndNode;
                _highlightedEndNode.IsHighlighted = true;
                _highlightedEndNode.Render(false);
            }
        }

        private void ClearHighlighting()
        {
            if (_highlightedEndNode != null)
            {
                _highlightedEndNode.IsHighlighted = false;
                _highlightedEndNode.Render(false);
                _highlightedEndNode = null;
            }
        }

        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            var endNode = IoC.Navigator.HitTestVisibleRibEndNode(e);
            if (endNode == null)
            {
                return;
            }
            // The first valid click moves to SettingToPoint; in that stage a click on the starting
            // node is ignored and any other node completes the command.
            switch (CurrentStage)
            {
                case Stages.SettingFromPoint:
                    CurrentStage = Stages.SettingToPoint;
                    if (_arrowLine != null)
                    {
                        // Tail and head both start at the node's own location, so the arrow begins
                        // exactly on the node.
                        _arrowLine.From  = endNode.Location;
                        _arrowLine.To = endNode.Location;
                        IoC.Scene.AddVisualObject(_arrowLine);
                        _arrowLine.Render(false);
                    }
                    _fromEndNode = endNode;
                    ClearHighlighting();
                    if (IoC.StatusBar != null)
                    {
                        IoC.StatusBar.Message = IoC.LanguageIsEnglish ? 
                            "Click on another end node to fix the end of the arrow pointing to the north" :
                            "Щелкните ну другую конечную вершину, чтобы задать конечную точку стрелки, указывающей направление на север";
                    }
                    break;
                case Stages.SettingToPoint:
                    if (endNode != _fromEndNode)
                    {
                        var cmd = new SetNorthByNodesCommand(_fromEndNode, endNode);
                        cmd.Execute().Register();
                        Finish();
                    }
                    break;
            }
        }

        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            base.FinishOrCancel();
            if (_arrowLine != null)
            {
                IoC.Scene.RemoveVisualObject(_arrowLine);
            }
            ClearHighlighting();
        }
    }

    /// <summary>
    /// Sets the drawing scale from a segment between two end nodes whose real length comes from a
    /// dialog, unless RealLengthInMeters was set beforehand.
    /// </summary>
    class SetGeolocationScaleAlgorithm: ActionAlgorithm
    {
        public Guid IdValue = new Guid("95e01c4f-7930-4c89-ad21-7061a38561c5");

        internal enum Stages { SettingFromPoint, SettingToPoint }
        private readonly ArrowLine _arrowLine;
        private IRibEndNode _fromEndNode;
        private IRibEndNode _highlightedEndNode;
        

        public SetGeolocationScaleAlgorithm()
        {
            if (IoC.RenderCache != null)
            {
                _arrowLine = new ArrowLine
                {
                    ArrowEnds = ArrowEnds.Both,
                    IsArrowClosed = true,
                    ArrowAngle = 30,
                    ArrowLength = 3,
                    StrokePen = IoC.RenderCache.Pen(IoC.RenderCache.SolidColorBrush(Colors.Black, 1), Conversions.FromMmToPixel(0.2))
                };
            }
        }

        public override string Name
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Setting Scale" : "Задание масштаба";
            }
        }

        public override Guid Id
        {
            get { return IdValue; }
        }

        internal Stages CurrentStage { get; private set; }

        /// <summary>
        /// When set before the second click, the dialog is skipped and this length is used; after a
        /// confirmed dialog it keeps the entered value.
        /// </summary>
        public double? RealLengthInMeters { get; set; }

        public override void Start()
        {
            base.Start();
            CurrentStage = Stages.SettingFromPoint;
            if (IoC.StatusBar != null)
            {
                IoC.StatusBar.Message = IoC.LanguageIsEnglish ? 
                    "Click on some airway end node to start drawing a segment with a known length" : 
                    "Щелкните на конечной вершине, чтобы задать начальную точку отрезка известной длины";
            }
        }

        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_fromEndNode != null && _arrowLine != null)
            {
                _arrowLine.To = CorrectedMouseLocation;
                _arrowLine.Render(false);
            }

            var endNode = IoC.Navigator.HitTestVisibleRibEndNode(e);
            if (endNode != null)
            {
                if (endNode != _fromEndNode)
                {
                    HighlightEndNode(endNode);
                }
            }
            else
            {
                ClearHighlighting();
            }
        }

        private void HighlightEndNode(IRibEndNode ribEndNode)
        {
            if (ribEndNode != _highlightedEndNode)
            {
                ClearHighlighting();
                _highlightedEndNode = ribEndNode;
                _highlightedEndNode.IsHighlighted = true;
                _highlightedEndNode.Render(false);
            }
        }

        private void ClearHighlighting()
        {
            if (_highlightedEndNode != null)
            {
                _highlightedEndNode.IsHighlighted = false;
                _highlightedEndNode.Render(false);
                _highlightedEndNode = null;
            }
        }

        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            var endNode = IoC.Navigator.HitTestVisibleRibEndNode(e);
            if (endNode == null)
            {
                return;
            }
            switch (CurrentStage)
            {
                case Stages.SettingFromPoint:
                    CurrentStage = Stages.SettingToPoint;
                    // Unlike the north arrow, the segment starts at the corrected mouse location
                    // rather than the node's location, though the command later receives the node
                    // itself.
                    var nodeLocation = CorrectedMouseLocation;
                    if (_arrowLine != null)
                    {
                        _arrowLine.From = nodeLocation;
                        _arrowLine.To = nodeLocation;
                        IoC.Scene.AddVisualObject(_arrowLine);
                        _arrowLine.Render(false);
                    }
                    _fromEndNode = endNode;
                    ClearHighlighting();
                    if (IoC.StatusBar != null)
                    {
                        IoC.StatusBar.Message = IoC.LanguageIsEnglish ? 
                            "Click on another end node to finish drawing the segment" :
                            "Щелкните на другую вершину, чтобы задать конечную точку отрезка известной длины";
                    }
                    break;
                case Stages.SettingToPoint:
                    if (endNode != _fromEndNode)
                    {
                        if (!RealLengthInMeters.HasValue)
                        {
                            // The dialog opens with the current geolocation distance between the
                            // two nodes, computed from their locations and elevations, for the
                            // user to replace with the real length.
                            var dialog = new GeolocationScaleForm
                            {
                                Owner = IoC.Shell.OwnerForDialogs,
                                DistanceInMeters = IoC.Geolocation.Distance(_fromEndNode.Location, _fromEndNode.Elevation, endNode.Location, endNode.Elevation)
                            };
                            // ShowDialog returns a nullable bool; only an explicit true stores the
                            // length, so dismissing the dialog leaves it unset and leads to Cancel
                            // below.
                            if (dialog.ShowDialog() == true)
                            {
                                RealLengthInMeters = dialog.DistanceInMeters;
                            }
                        }
                        if (RealLengthInMeters.HasValue)
                        {
                            var cmd = new SetScaleByNodesCommand(_fromEndNode, endNode, RealLengthInMeters.Value);
                            cmd.Execute().Register();
                            // The scene is refreshed after the scale change and before the
                            // algorithm finishes.
                            IoC.Scene.Refresh();
                            Finish();
                        }
                        else
                        {
                            Cancel();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Removes the segment and any highlight on finish and cancel alike, including the cancel
        /// after a dismissed dialog.
        /// </summary>
        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            base.FinishOrCancel();
            if (_arrowLine != null)
            {
                IoC.Scene.RemoveVisualObject(_arrowLine);
            }
            ClearHighlighting();
        }
    }
}
