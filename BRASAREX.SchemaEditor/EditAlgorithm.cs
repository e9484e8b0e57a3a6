/*
 * Default editing algorithm that selects, moves and double-click edits scene objects with the
 * mouse. A left press hit-tests for the first object not on a non-editable layer, selects it
 * through a registered command and remembers it. A left drag then moves every visible selected
 * object on a movable layer through one container of move commands. The container is built on the
 * first move, reused for later moves and registered as a single command on mouse up. A left drag
 * that starts on empty space hands control to GroupSelectAlgorithm. The status bar shows the
 * selected object's info or, while the milestone view mode is on, the current milestone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class EditAlgorithm : AlgorithmBase, IDefaultAlgorithm
    {
        public override string Name => 
            IoC.LanguageIsEnglish ? "Editing" : "Редактирование";
        public override Guid Id => IdValue;
        public Guid IdValue = new Guid("fc261390-8fd2-4b88-930c-fa4d13ef38d0");

        /// <summary>
        /// Last corrected mouse position seen by a press or a move. Drag deltas are measured from
        /// it.
        /// </summary>
        private Point _lastMouseLocation = new Point();

        private IVisualObject _selectedObject;
        /// <summary>
        /// Set on the first drag move and cleared on mouse up. Null means no move container has
        /// been built yet for the current drag.
        /// </summary>
        private Point? _movingStartPoint;
        /// <summary>
        /// Container of MoveCommand instances for the current drag. It is registered and dropped on
        /// mouse up.
        /// </summary>
        private ContainerCommand _moveCommand;

        public Point GetMouseLocate()
        {
            return _lastMouseLocation;
        }

        private string GetStatusBarMessage()
        {
            // With a selection, the status bar shows that object's info at the current mouse
            // location.
            if (_selectedObject != null) return _selectedObject?.InfoString(CorrectedMouseLocation);
            
            var milestone = IoC.Scene.CurrentMilestone?.DisplayName ?? string.Empty;
            var message = $"{(IoC.LanguageIsEnglish ? "View milestone" : "Просмотр этапа развития")} {milestone}";
            // The milestone text is shown only while the milestone view mode is enabled; otherwise
            // the status bar is empty.
            return !IoC.Scene.HasDisplayModeEnabled(ViewMilestoneMode.ModeId) ? string.Empty : message;
        }

        private void SetStatusBarMessage()
        {
            if (IoC.StatusBar != null)
                IoC.StatusBar.Message = GetStatusBarMessage();
        }

        public override void Start()
        {
            base.Start();
            IoC.Scene.EnableDisplayMode(DisplayEditMode.ModeId);
            SetStatusBarMessage();
            // Keeps the status bar in step when the milestone view mode is toggled.
            IoC.Scene.DisplayModeChanged += (o, e) =>
            {
                if (e.ModeId == ViewMilestoneMode.ModeId)
                    SetStatusBarMessage();
            };
        }

        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.MiddleButton == MouseButtonState.Pressed)
            {
                // A middle double click restores the scene view. Any middle press returns here
                // without touching the selection.
                if (e.ClickCount == 2)
                {
                    new RestoreSceneViewCommand().Execute(null);
                }

                return;
            }

            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            SetStatusBarMessage();

            HitTestResult hitTestResult = null;

            var navigator = IoC.Navigator;
            navigator?.HitTestCallback(e, target =>
            {
                // Stops hit testing once the algorithm has finished or been cancelled.
                if (IsFinishedOrCancelled)
                    return HitTestResultBehavior.Stop;
                
                // Objects on non-editable layers are skipped, so the hit falls through to whatever
                // lies beneath them.
                if (target?.VisualHit is ILayerLevelObject {Layer: {IsEditable: false}})
                    return HitTestResultBehavior.Continue;
                hitTestResult = target;
                return HitTestResultBehavior.Stop;
            });

            // A miss, or a hit on the background image, clears the selection.
            if (hitTestResult == null || hitTestResult?.VisualHit is IBackgroundImage)
            {
                _selectedObject = null;
            }
            else
            {
                // HittedObject maps the hit visual to the object to select. An invisible result
                // counts as no selection.
                _selectedObject = navigator?.HittedObject(hitTestResult?.VisualHit as IVisualObject);
                if (_selectedObject?.IsVisible == false)
                    _selectedObject = null;
            }

            var selectedObject = CorrectedMouseLocation;
            var isChanged = false;

            if (_selectedObject != null)
            {
                // SetInnerSelection reports whether an inner selection changed. When it did,
                // ControlIsPressed is forced to false below before the selection command runs.
                isChanged = _selectedObject?.SetInnerSelection(selectedObject) ?? false;
                IoC.Scene.EnabledDisplayEditMode();
                SetStatusBarMessage();

                // A left double click on an object runs the ribbon's edit command for the selected
                // object.
                if (e.LeftButton == MouseButtonState.Pressed && e.ClickCount > 1)
                {
                    RibbonEditTabVM.Default.EditSelectedObjectCommand.Execute(null);
                }
            }

            if (isChanged)
            {
                IoC.Navigator.ControlIsPressed = false;
            }

            // Runs even when nothing was hit, so a click on empty space registers an empty
            // selection. ControlIsPressed is reset to null afterwards.
            new SetSelectedObjectCommand(_selectedObject).Execute().Register();
            _selectedObject?.Render();
            IoC.Navigator.ControlIsPressed = null;
            _lastMouseLocation = selectedObject;
        }

        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);

            var mouseLocation = CorrectedMouseLocation;
            var distance = mouseLocation - _lastMouseLocation;
            // Moves shorter than double.Epsilon are ignored and do not update the last location.
            if (Math.Abs(distance.Length) < double.Epsilon)
                return;

            if (_selectedObject != null && e.LeftButton == MouseButtonState.Pressed)
            { 
                // First drag move: the container is built with the current delta and executed, so
                // this move already shifts the objects.
                if (_movingStartPoint == null)
                {
                    _movingStartPoint = _lastMouseLocation;
                    var moveCommands = new List<MoveCommand>();
                    // Only visible objects are moved, and objects with a layer only when that
                    // layer is movable. For example, from three selected objects with one on a
                    // non-movable layer, two are moved.
                    var selectedObjects = IoC.Scene.SelectedObjects.Where(item =>
                        item.IsVisible && (!(item is ILayerLevelObject layerLevelObject) || layerLevelObject.Layer.IsMovable)).ToList();
                    for (var i = 0; i < selectedObjects.Count; i++)
                    {
                        moveCommands.Add(new MoveCommand(selectedObjects[i], distance, mouseLocation));
                    }
                    _moveCommand = new ContainerCommand(moveCommands.ToArray());
                    _moveCommand.Execute();
                }
                else
                {
                    // Later moves apply each new delta to the existing commands instead of
                    // creating new ones. The cast holds because the container was built only from
                    // MoveCommand instances.
                    var moveCommands = _moveCommand.Commands.Cast<MoveCommand>().ToList();
                    for (var i = 0; i < moveCommands.Count; i++)
                    {
                        moveCommands[i].ExecuteOnceMore(distance, mouseLocation);
                    }
                }
            }
            else if (_selectedObject == null && e.LeftButton == MouseButtonState.Pressed)
            {
                // Dragging from empty space finishes editing and passes this same move to a new
                // GroupSelectAlgorithm, so it starts reacting at once.
                IoC.Algorithm.Current.Finish();
                IoC.Algorithm.Current = new GroupSelectAlgorithm();
                IoC.Algorithm.Current.OnMouseMove(e);
            }

            _lastMouseLocation = mouseLocation;
        }

        public override void OnMouseUp(AlgorithmMouseEventArgs e)
        {
            base.OnMouseUp(e);
            _selectedObject = null;
            _movingStartPoint = null;
            
            // Each move command is stopped before the container is registered, so a whole drag
            // becomes one registered command. A click without a drag has no container and
            // registers nothing.
            _moveCommand?.Commands.Cast<MoveCommand>().ToList().ForEach(moveCommand => moveCommand?.StopExecuting());
            _moveCommand?.Register();
            _moveCommand = null;
        }

        public override bool OnKeyDown(AlgorithmKeyEventArgs e)
        {
            // Escape calls EnabledDisplayEditMode and is reported as handled; other keys go to the
            // base handler.
            if (e.Key != Key.Escape) return base.OnKeyDown(e);
            IoC.Scene.EnabledDisplayEditMode();
            return true;

        }

        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            base.FinishOrCancel();
            // The cursor is set back to the arrow after the base finish.
            IoC.Navigator.Cursor = Cursors.Arrow;
        }

        public double PriorityIndex => 10;
    }
}
