/*
 * Lets the user draw a new rib (airway) on the scene with the mouse and keyboard, through a single
 * shared ActionAlgorithm instance. Start resets the state to the SettingFromNode stage. The first
 * left click creates the rib and moves to AddingInnerNode; the start point can be a new node, an
 * existing end node, or a node made by splitting a rib under the cursor. After that, mouse moves
 * drag the temporary ToNode, and later clicks either add inner nodes or attach the rib to a node,
 * which then starts a chained rib. HitTest fills the candidate fields, and both the plus-symbol
 * preview and the click handling read them. Right click, Enter and a click on the last inner node
 * end or undo the drawing through Finish or Cancel.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using Ninject;
using Point = System.Windows.Point;

namespace BRASAREX.SchemaEditor
{
    public class AddRibAlgorithm : ActionAlgorithm
    {
        public Guid IdValue = new Guid("942c24c0-c469-42ed-85e5-2f61d2990694");

        /// <summary>
        /// Rib being drawn. It is null in the SettingFromNode stage and after ClearInternalData.
        /// Its ToNode is a temporary node that follows the mouse until the rib is attached to a
        /// real node.
        /// </summary>
        private IRib _addedRib;
        /// <summary>
        /// Attach targets found by the latest HitTest, which resets both on every call. Both are
        /// set when a rib is hit and its closest node is usable. TryToConnectToNode then prefers
        /// the node over splitting the rib.
        /// </summary>
        private IRibNode _candidateToBeAttachedNode;
        private IRib _candidateToBeAttachedRib;
        private Stages _currentStage;
        private bool _handlingMouseMoveIsSuspended;
        /// <summary>
        /// Panel that was current before Start showed the rib creation panel. FinishOrCancel
        /// restores it.
        /// </summary>
        private Guid? _oldCurrentPanelId;
        public static AddRibAlgorithm _default;
        public static readonly Guid DisplayNotUsedRibModeId = new Guid("7b94740b-fc99-40ad-bad4-b16ea3cd47ba");

        /// <summary>
        /// Marker shown over a node or rib that a click would attach to. It lives in the scene's
        /// other visual objects only while a target is under the cursor.
        /// </summary>
        private readonly PlusElement _plusSymbol = new PlusElement();

        /// <summary>
        /// Subscribes to scene selection changes once, when the Default instance is created.
        /// </summary>
        private AddRibAlgorithm()
        {
            IoC.Scene.SelectionChanged += SceneOnSelectionChanged;
        }

        private void SceneOnSelectionChanged(object sender, EventArgs e)
        {
            foreach (var node in IoC.Scene.SelectedObjects.ToArray().OfType<IRibEndNode>())
            {
            }
        }

        /// <summary>
        ///     Единственный экземпляр алгоритма (паттерн Одиночка)
        /// </summary>
        public static AddRibAlgorithm Default => _default ?? (_default = new AddRibAlgorithm());

        /// <summary>
        ///     выработка (может быть null)
        /// </summary>
        public IRib AddedRib => _addedRib;

        /// <summary>
        ///     Текущее состояние (добавление узла или установка конца)
        /// </summary>
        public Stages CurrentStage => _currentStage;

        /// <summary>
        ///     Режимы отображения применимы
        /// </summary>
        public override bool ViewModesAreApplicable => !MouseMoveIsSuspended;

        /// <summary>
        ///     Имя алгоритма
        /// </summary>
        public override string Name => IoC.LanguageIsEnglish ? "Adding Airway" : "Добавление выработки";

        public override Guid Id => IdValue;

        /// <summary>
        /// When true, Finish calls Start again instead of ending the algorithm, so the user can
        /// draw several ribs in a row.
        /// </summary>
        public bool AddMultipleRibs { get; set; }

        /// <summary>
        ///     Стартует алгоритм
        /// </summary>
        public override void Start()
        {
            // Resets first, so a restart from Finish in AddMultipleRibs mode begins with no rib in
            // the SettingFromNode stage.
            ClearInternalData();

            IoC.Scene.EnableDisplayMode(DisplayNotUsedRibModeId);

            // The rib creation panel is shown only when a shell exists and the option is not
            // NoCoordinates. Otherwise _oldCurrentPanelId is not updated.
            var addRibModes = RibOptions.Default.AddRibMode;
            if (IoC.Shell != null && addRibModes != AddRibModes.NoCoordinates)
            {
                _oldCurrentPanelId = IoC.Shell.PanelContainer.CurrentPanelId;
                RibCreationPanel.Default.PanelIsVisible = true;
                IoC.Shell.PanelContainer.AddPanel(RibCreationPanel.Default);
                IoC.Shell.PanelContainer.SetCurrentPanel(RibCreationPanel.Default.Id);
            }

            if (IoC.StatusBar != null)
                IoC.StatusBar.Message = IoC.LanguageIsEnglish
                    ? "Click at a place where an airway node should be, double-click or Enter to finish"
                    : "Щелкните в том месте, где нужно добавить вершину выработки, двойной щелчок или Enter - завершение";

            // Cleared on every start, so a start node uses the current layer elevation unless
            // StartNodeElevation is set again after Start.
            StartNodeElevation = null;
            base.Start();
        }

        private void ClearInternalData()
        {
            _currentStage = Stages.SettingFromNode;
            _addedRib = null;
            _candidateToBeAttachedNode = null;
            _candidateToBeAttachedRib = null;
            // Setting this to false only clears the flag, because the setter does extra work only
            // when the value becomes true.
            MouseMoveIsSuspended = false;
        }

        private void DisplayPlusSymbol(Point position, double symbolSize)
        {
            // The containment check stops the marker from being added again on every mouse move.
            if (!IoC.Scene.OtherVisualObjects.Contains(_plusSymbol))
                IoC.Scene.AddVisualObject(_plusSymbol);

            _plusSymbol.Location = position;
            _plusSymbol.Size = symbolSize;
            _plusSymbol.Render();
        }

        /// <summary>
        /// Finds what a click or hover would attach to. The hit callback skips non-visual objects,
        /// invisible objects, objects on non-editable layers, anything that is neither a rib nor an
        /// end node, and the rib being drawn with its own end nodes. It stops at the first
        /// acceptable object.
        /// </summary>
        private void HitTest(AlgorithmMouseEventArgs e)
        {
            _candidateToBeAttachedRib = null;
            _candidateToBeAttachedNode = null;

            IRib hittedRib = null;
            IRibEndNode hittedEndNode = null;

            IoC.Navigator.HitTestCallback(e, result =>
            {
                var v = result.VisualHit as IVisualObject;
                if (v == null) return HitTestResultBehavior.Continue;

                // mapping visual object to visual objects, that we need to replace
                v = IoC.Navigator.HittedObject(v);

                if (!v.IsVisible)
                    return HitTestResultBehavior.Continue;

                if (v is ILayerLevelObject layerLevelObject)
                {
                    if (!layerLevelObject.Layer.IsEditable)
                        return HitTestResultBehavior.Continue;
                }

                // Both locals are overwritten before the added-rib check below. If the last
                // visited hit was skipped because it is the added rib or one of its ends, the
                // locals still hold it, so the checks after the callback repeat that exclusion.
                hittedRib = v as IRib;
                hittedEndNode = v as IRibEndNode;

                if (hittedRib == null && hittedEndNode == null)
                    return HitTestResultBehavior.Continue;

                if (_addedRib != null)
                {
                    if (v == _addedRib)
                        return HitTestResultBehavior.Continue;

                    if (v == _addedRib.ToNode || v == _addedRib.FromNode)
                        return HitTestResultBehavior.Continue;
                }

                return HitTestResultBehavior.Stop;
            });

            if (hittedRib != null && hittedRib != _addedRib)
            {
                _candidateToBeAttachedRib = hittedRib;
                // If the hit rib's nearest node is the added rib's FromNode, the rib candidate is
                // dropped as well, so clicking near the start point neither attaches to it nor
                // splits there. If no closest node is returned, only the rib candidate stays, and
                // a click takes the split path.
                var closestNode = hittedRib.ClosestNode(CorrectedMouseLocation);
                if (closestNode != null)
                {
                    if (closestNode != _addedRib?.FromNode)
                    {
                        _candidateToBeAttachedNode = closestNode;
                    }
                    else
                    {
                        _candidateToBeAttachedRib = null;
                    }
                }
            }
            else if (hittedEndNode != null)
            {
                // An end node qualifies only when no rib is being drawn yet, or when it is neither
                // end of the added rib.
                if (_addedRib == null ||
                    (hittedEndNode != _addedRib.FromNode && hittedEndNode != _addedRib.ToNode))
                    _candidateToBeAttachedNode = hittedEndNode;
            }
        }


        /// <summary>
        /// The order matters: the preview is updated first, then the temporary ToNode is dragged in
        /// the AddingInnerNode stage, and subscribers are notified last.
        /// </summary>
        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (IsFinishedOrCancelled)
                return;

            if (MouseMoveIsSuspended)
                return;

            DisplayOrHidePlusSymbol(e, CorrectedMouseLocation);

            if (_currentStage == Stages.AddingInnerNode)
            {
                MoveEndNodeToCurrentLocation();
            }


            MouseMove?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// UnsubscribeEvents removes every handler of this event when the algorithm finishes.
        /// </summary>
        public event EventHandler MouseMove;

        /// <summary>
        /// Over a node, the marker sits at the node centre and uses the node radius as its size.
        /// Over a rib, it sits at the cursor with size thickness/2 + 2; for example, thickness 6
        /// gives 5.
        /// </summary>
        private void DisplayOrHidePlusSymbol(AlgorithmMouseEventArgs e, Point correctedMouseLocation)
        {
            HitTest(e);

            if (_candidateToBeAttachedNode != null)
            {

                DisplayPlusSymbol(_candidateToBeAttachedNode.Location, _candidateToBeAttachedNode.Radius);

            }
            else if (_candidateToBeAttachedRib != null)
            {
                DisplayPlusSymbol(correctedMouseLocation, _candidateToBeAttachedRib.Thickness / 2 + 2);
            }
            else
            {
                HidePlusSymbol();
            }
        }

        /// <summary>
        /// Builds synthetic mouse args at the ToNode location, so the hit test and the preview are
        /// evaluated there instead of at the cursor. Does nothing when no rib is being drawn.
        /// </summary>
        internal void DisplayOrHidePlusSymbolUsingToNodeLocation()
        {
            if (AddedRib == null)
                return;
            var location = AddedRib.ToNode.Location;

            DisplayOrHidePlusSymbol(new AlgorithmMouseEventArgs
            {
                MouseLocation = location,
                NavigatorMouseLocation = IoC.Navigator.NavigatorLocation(location)
            }, location);
        }

        #region MouseMoveIsSuspended

        /// <summary>
        /// While true, OnMouseMove ignores movement and ViewModesAreApplicable is false. Switching
        /// to true finishes the mouse correctors and hides the marker. OnMouseDown always sets it
        /// back to false after handling a click.
        /// </summary>
        public bool MouseMoveIsSuspended
        {
            get => _handlingMouseMoveIsSuspended;
            set
            {
                if (_handlingMouseMoveIsSuspended == value)
                    return;
                _handlingMouseMoveIsSuspended = value;
                if (value)
                {
                    FinishAllMouseCorrectors();
                    HidePlusSymbol();
                }
            }
        }
        #endregion


        /// <summary>
        /// Does nothing before a rib exists. Otherwise it moves the temporary ToNode to the
        /// corrected cursor, rebuilds the geometry and raises LastRibSegmentChanged for listeners
        /// of the last segment.
        /// </summary>
        private void MoveEndNodeToCurrentLocation()
        {
            if (_addedRib == null)
                return;
            _addedRib.ToNode.Location = CorrectedMouseLocation;
            _addedRib.UpdateGeometry();
            _addedRib.RefreshAll();
            _addedRib.ToNode.Render();
            RaiseLastRibSegmentChanged();
        }

        /// <summary>
        /// An inner node cannot end a rib, so its rib is split at that location by a command that
        /// is both executed and registered. The FromNode of the new rib becomes the attach point.
        /// The method returns null when the candidate is not an end node, or when it is the added
        /// rib's own FromNode.
        /// </summary>
        private IRibEndNode RibEndNodeToBeAttached(IRibNode nodeCandidate)
        {
            if (nodeCandidate is IRibInnerNode)
            {
                var command = new RibSplitCommand(((IRibInnerNode) nodeCandidate).Rib, nodeCandidate.Location);
                command.Execute();
                command.Register();
                nodeCandidate = command.CreatedRib.FromNode;
            }

            var ribEndNode = nodeCandidate as IRibEndNode;
            if (ribEndNode == null)
                return null;
            if (_addedRib != null && _addedRib.FromNode == ribEndNode)
                return null;
            return ribEndNode;
        }

        /// <summary>
        /// Moves the attached node into the new rib's layer level in two cases: the rib's layer has
        /// a larger OrderIndex (for example 2 against 1), or the layers are equal and the rib's
        /// level has a smaller OrderIndex (for example 0 against 1). Nothing changes if any layer
        /// or level is null.
        /// </summary>
        private void AdjustRibEndNodeLayerLevelAfterAttachment(IRib newRib,
            IRibEndNode attachedNode)
        {
            if (newRib == null)
                throw new ArgumentNullException(nameof(newRib));
            if (attachedNode == null)
                throw new ArgumentNullException(nameof(attachedNode));
            if (newRib.Layer == null ||
                newRib.LayerLevel == null ||
                attachedNode.Layer == null ||
                attachedNode.LayerLevel == null)
                return;
            if (newRib.Layer.OrderIndex > attachedNode.Layer.OrderIndex ||
                (newRib.Layer.OrderIndex == attachedNode.Layer.OrderIndex &&
                 newRib.LayerLevel.OrderIndex < attachedNode.LayerLevel.OrderIndex))
            {
                attachedNode.LayerLevel.RemoveVisualObject(attachedNode);
                newRib.LayerLevel.AddVisualObject(attachedNode);
            }
        }

        /// <summary>
        /// If the object's layer is hidden on the schema, the layer is made visible, the layer
        /// change is raised and the scene is refreshed, so the new rib can be seen.
        /// </summary>
        private void EnsureObjectLayerIsVisible(ITopLayerLevelObject visualObject)
        {
            if (!visualObject.Layer.IsVisibleOnSchema)
            {
                visualObject.Layer.IsVisibleOnSchema = true;
                IoC.Scene.RaiseVisualObjectChanged(visualObject.Layer);
                IoC.Scene.Refresh();
            }
        }

        /// <summary>
        /// RegisterAddingRib runs before _addedRib is replaced, so when ribs are chained the
        /// previous rib is committed as an added rib. The new rib's ToNode is created at the cursor
        /// with the current layer elevation. Its start date is the value of the milestone with the
        /// latest DateTime, or CommonUtils.GetFirstMonthDate when there are no milestones.
        /// </summary>
        private void AddNewRib(IRibEndNode fromNode)
        {
            RegisterAddingRib();
            _addedRib = IoC.Default.Get<IRib>();
            _addedRib.FromNode = fromNode;
            _addedRib.ToNode = IoC.Default.Get<IRibEndNode>();
            _addedRib.ToNode.Location = CorrectedMouseLocation;
            _addedRib.ToNode.Elevation = IoC.Scene.CurrentLayer.Elevation;
            var milestone = IoC.Scene.Milestones().OrderByDescending(m => m.DateTime).FirstOrDefault();
            _addedRib.StartDate = milestone != null ? milestone.Value : CommonUtils.GetFirstMonthDate();
            IoC.SetDefaultProps(_addedRib);
            IoC.Scene.AddVisualObject(_addedRib);
            IoC.Scene.AddVisualObject(_addedRib.FromNode);
            IoC.Scene.AddVisualObject(_addedRib.ToNode);
            EnsureObjectLayerIsVisible(_addedRib);
            _addedRib.FromNode.Render();
            _addedRib.ToNode.Render();
            _currentStage = Stages.AddingInnerNode;
            RaiseAddedRibChanged();
        }

        public event EventHandler AddedRibChanged;
        public event EventHandler LastRibSegmentChanged;

        private void RaiseAddedRibChanged()
        {
            AddedRibChanged?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseLastRibSegmentChanged()
        {
            LastRibSegmentChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// In the SettingFromNode stage, a new rib starts at the node and copies the node's
        /// elevation to its ToNode. In the AddingInnerNode stage, the temporary ToNode is deleted
        /// and replaced by the node; with createNewRib set, a chained rib then starts at the same
        /// node. Ribs adjacent to the node are re-rendered afterwards.
        /// </summary>
        private void AttachRibToEndNode(IRibEndNode ribEndNode, bool createNewRib)
        {
            if (_currentStage == Stages.SettingFromNode)
            {
                AddNewRib(ribEndNode);
                AddedRib.ToNode.Elevation = ribEndNode.Elevation;
                AdjustRibEndNodeLayerLevelAfterAttachment(_addedRib, ribEndNode);
            }
            else if (_currentStage == Stages.AddingInnerNode)
            {
                if (_addedRib != null)
                {
                    DeleteCommand.DeleteVisualObject(_addedRib.ToNode);
                    _addedRib.ToNode = ribEndNode;
                    AdjustRibEndNodeLayerLevelAfterAttachment(_addedRib, ribEndNode);
                }
                if (createNewRib)
                    AddNewRib(ribEndNode);
            }
            foreach (var rib in ribEndNode.AdjacentRibs)
                rib.Render();
        }

        /// <summary>
        /// Only null-checks the rib. The result depends only on whether the scene has a current
        /// layer with a current level.
        /// </summary>
        private static bool RibCanBeSplit(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            var layer = IoC.Scene.CurrentLayer;
            return layer != null && layer.CurrentLevel != null ;
        }

        /// <summary>
        /// Returns true when the click ended the drawing. A click closer to the last inner node
        /// than the ToNode radius counts as a finishing click; for example, with radius 5 and
        /// distance 3 it removes that inner node, registers the rib and finishes. Returns false
        /// when no rib exists.
        /// </summary>
        private bool CheckIfAddingRibsShouldBeStopped()
        {
            if (_addedRib == null)
            {
                return false;
            }

            var lastInnerNode = _addedRib.InnerNodes.LastOrDefault();
            if (lastInnerNode != null)
            {
                if (lastInnerNode.Location.DistanceTo(CorrectedMouseLocation) < _addedRib.ToNode.Radius)
                {
                    _addedRib.RemoveLastInnerNode();
                    RegisterAddingRib();
                    Finish();
                    return true;
                }
            }
            else
            {
                // если выработка не содержит внутренних узлов, то после её закрепления на семечке её нужно удалить
                // т.к., это фактически семечко с длиной менее чем Thickness
                if (_addedRib.FirstSegment.Length < _addedRib.Thickness)
                {
                    DeleteCommand.DeleteVisualObject(_addedRib);
                    Finish();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs a fresh hit test at the click. A node candidate returns true even when
        /// RibEndNodeToBeAttached rejects it, so the click is consumed without adding an inner
        /// node. A rib candidate is split at the point of its closest segment nearest to the
        /// cursor. LastClickedPoint is set to the attach point in both cases.
        /// </summary>
        private bool TryToConnectToNode(AlgorithmMouseEventArgs e, Point correctedMouseLocation, bool createNewRib)
        {
            HitTest(e);
            if (_candidateToBeAttachedNode != null)
            {
                var node = RibEndNodeToBeAttached(_candidateToBeAttachedNode);
                if (node != null)
                {
                    AttachRibToEndNode(node, createNewRib);
                    LastClickedPoint = node.Location;
                }
                _candidateToBeAttachedNode = null;
                return true;
            }
            if (_candidateToBeAttachedRib != null && RibCanBeSplit(_candidateToBeAttachedRib))
            {
                var segment = _candidateToBeAttachedRib.ClosestSegment(correctedMouseLocation);
                var createMouseLocation = segment.ClosestPoint(correctedMouseLocation);
                var command = new RibSplitCommand(_candidateToBeAttachedRib, createMouseLocation);
                command.Execute().Register();
                var node = command.CreatedRib.FromNode;
                AttachRibToEndNode(node, createNewRib);
                LastClickedPoint = node.Location;
                _candidateToBeAttachedRib = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Elevation for a start node created on empty space. When null, the current layer
        /// elevation is used.
        /// </summary>
        public double? StartNodeElevation { get; set; }

        private void OnLeftMouseButtonDown(AlgorithmMouseEventArgs e)
        {
            // The finishing check, hit test and node placement below read CorrectedMouseLocation,
            // and the ToNode must be up to date before they do.
            MoveEndNodeToCurrentLocation(); // in the case if mouse wasn't moved before mouse down
            if (_currentStage == Stages.AddingInnerNode)
            {
                if (CheckIfAddingRibsShouldBeStopped())
                    return;
            }
            if (!TryToConnectToNode(e, CorrectedMouseLocation, true))
            {
                if (_currentStage == Stages.SettingFromNode)
                {
                    var node = IoC.Default.Get<IRibEndNode>();
                    node.Location = CorrectedMouseLocation;
                    // Start nodes created on empty space take StartNodeElevation when it is set,
                    // and the current layer elevation otherwise.
                    node.Elevation = StartNodeElevation ?? IoC.Scene.CurrentLayer.Elevation;
                    AddNewRib(node);
                    return;
                }
                if (_currentStage == Stages.AddingInnerNode && _addedRib != null)
                {
                    var innerNode = IoC.Default.Get<IRibInnerNode>();
                    innerNode.Location = CorrectedMouseLocation;
                    _addedRib.AddInnerNodeAfterLastSegment(innerNode);
                    // Inner nodes copy the FromNode elevation; the elevation is set after the node
                    // is inserted into the rib.
                    innerNode.Elevation = _addedRib.FromNode.Elevation;
                    RaiseAddedRibChanged();
                }
            }
        }

        /// <summary>
        /// Undoes one step. It removes the last inner node and moves LastClickedPoint back to the
        /// previous inner node, or to FromNode when none are left. A rib without inner nodes is
        /// deleted and the algorithm is cancelled.
        /// </summary>
        private void OnRightMouseButtonDown(AlgorithmMouseEventArgs e)
        {
            if (_addedRib == null)
            {
                return;
            }

            if (_addedRib.InnerNodes.Count > 0)
            {
                var lastNode = _addedRib.RemoveLastInnerNode();
                if (_addedRib.InnerNodes.Count > 0)
                {
                    LastClickedPoint = _addedRib.InnerNodes.Last().Location;
                }
                else
                {
                    LastClickedPoint = _addedRib.FromNode.Location;
                }

                // While mouse moves are suspended, the ToNode does not follow the cursor, so it is
                // placed where the removed node was.
                if (MouseMoveIsSuspended)
                {
                    AddedRib.ToNode.Location = lastNode.Location;
                }
                RaiseAddedRibChanged();
                AddedRib.UpdateGeometry();
                AddedRib.RefreshAll();

                return;
            }
            DeleteCommand.DeleteVisualObject(_addedRib);
            Cancel();
            IoC.Scene.Refresh();
        }

        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);


            // Clicks clear the scene selection before either button is handled.
            IoC.Scene.ClearSelection();

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                OnLeftMouseButtonDown(e);
            }
            else if (e.RightButton == MouseButtonState.Pressed)
            {
                OnRightMouseButtonDown(e);
            }
            MouseMoveIsSuspended = false;
        }

        /// <summary>
        /// Enter finishes the drawing. With inner nodes, the last one is turned into the end point.
        /// With no inner nodes, the rib is kept only if some node has a non-zero elevation;
        /// otherwise it is deleted and the algorithm is cancelled. Enter with no rib cancels. Other
        /// keys go to the base handler.
        /// </summary>
        public override bool OnKeyDown(AlgorithmKeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {

                if (_addedRib == null)
                {
                    Cancel();

                    return true;
                }

                if (_addedRib.InnerNodes.Count > 0)
                {
                    var node = _addedRib.RemoveLastInnerNode();
                    AddedRib.ToNode.Location = node.Location;
                    RaiseAddedRibChanged();
                    AddedRib.UpdateGeometry();
                    AddedRib.RefreshAll();
                    RegisterAddingRib();
                    Finish();
                    return true;
                }

                if (_addedRib.AllNodes.Any(n => n.Elevation != 0))
                {
                    RaiseAddedRibChanged();
                    AddedRib.UpdateGeometry();
                    AddedRib.RefreshAll();
                    RegisterAddingRib();
                    Finish();
                    return true;
                }
                DeleteCommand.DeleteVisualObject(_addedRib);
                Cancel();
                return true;
            }
            return base.OnKeyDown(e);
        }

        /// <summary>
        /// Registers an AddRibCommand for the current rib and redraws it. This is called when a rib
        /// is finished and from AddNewRib just before a chained rib replaces it. Does nothing when
        /// no rib exists.
        /// </summary>
        private void RegisterAddingRib()
        {
            if (_addedRib == null)
                return;


            new AddRibCommand(_addedRib).Register();

            _addedRib.UpdateGeometry();

            _addedRib.Render();

            _addedRib.ToNode.Render();
        }

        public override void Finish()
        {
            _addedRib.Render();
            // Handlers are dropped before a possible restart, so subscribers of this run do not
            // receive events from the next rib.
            UnsubscribeEvents();

            if (AddMultipleRibs)
            {
                Start();
            }
            else
            {
                base.Finish();
            }

        }


        /// <summary>
        /// Removes each delegate in every invocation list of the three events, leaving them empty.
        /// </summary>
        private void UnsubscribeEvents()
        {
            if (AddedRibChanged != null)
                foreach (var d in AddedRibChanged.GetInvocationList())
                    AddedRibChanged -= (EventHandler)d;
            if (LastRibSegmentChanged != null)
                foreach (var d in LastRibSegmentChanged.GetInvocationList())
                    LastRibSegmentChanged -= (EventHandler)d;
            if (MouseMove != null)
                foreach (var d in MouseMove.GetInvocationList())
                    MouseMove -= (EventHandler)d;
        }

        /// <summary>
        /// Hides the marker, resets the drawing state, removes the rib creation panel and restores
        /// the panel that was current before Start, when one was recorded.
        /// </summary>
        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            HidePlusSymbol();
            ClearInternalData();

            if (IoC.Shell != null)
            {
                IoC.Shell.PanelContainer.RemovePanel(RibCreationPanel.Default.Id);
                if (_oldCurrentPanelId != null)
                    IoC.Shell.PanelContainer.SetCurrentPanel(_oldCurrentPanelId.Value);
            }
            base.FinishOrCancel();
        }


        private void HidePlusSymbol()
        {
            IoC.Scene.RemoveVisualObject(_plusSymbol);
        }

        /// <summary>
        /// The unfinished rib is deleted before the base cancel, so a cancelled drawing leaves no
        /// partial rib on the scene.
        /// </summary>
        public override void Cancel(IAlgorithm newAlgo = null)
        {
            if (_addedRib != null)
                DeleteCommand.DeleteVisualObject(_addedRib);

            base.Cancel(newAlgo);
        }

        /// <summary>
        /// SettingFromNode waits for the first click; AddingInnerNode means a rib exists whose
        /// ToNode follows the cursor.
        /// </summary>
        public enum Stages
        {
            /// <summary>
            ///     Установка первого конца
            /// </summary>
            SettingFromNode,

            /// <summary>
            ///     Добавление внутреннего узла
            /// </summary>
            AddingInnerNode
        }
    }
}
