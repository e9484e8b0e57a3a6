/*
 * Implements rubber-band selection. Start captures the mouse to the navigator. The first move with
 * the left button held adds a rectangle to the scene and fixes the anchor point, and later moves
 * stretch it between the anchor and the cursor. Mouse-up calls Finish, which selects scene objects
 * against the rectangle: dragging rightwards takes only fully enclosed objects, and dragging
 * leftwards takes those the rectangle touches. FinishOrCancel removes the rectangle and releases
 * the capture.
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
    public class GroupSelectAlgorithm : ActionAlgorithm
    {
        public Guid IdValue = new Guid("A2ED91D5-8116-478A-9A76-831F13579109");

        /// <summary>
        /// Fill shown while dragging to the right (Contains mode); the next colour marks Intersects
        /// mode.
        /// </summary>
        public readonly Color ColorForContainsMode =
            Color.FromArgb(255, 195, 215, 230);

        public readonly Color ColorForIntersectsMode =
            Color.FromArgb(255, 214, 248, 224);

        /// <summary>
        /// A rectangle whose width and height are both at most this is treated as a click and
        /// selects nothing.
        /// </summary>
        public const double MinRectSize = 5;
        private readonly RectangleElement _rectangle = new RectangleElement();
        /// <summary>
        /// Stays true until the first move with the left button held; that move places the
        /// rectangle and records _mouseDownLocation.
        /// </summary>
        private bool _firstMovement = true;
        private Point _mouseDownLocation;
        /// <summary>
        /// Last mode computed by UpdateCurrentMode, read by Finish to choose between full
        /// containment and overlap.
        /// </summary>
        private Modes _currentMode;

        public override string Name
        {
            get
            {
                return IoC.LanguageIsEnglish
                    ? "Group Selection"
                    : @"Выделение группы объектов";
            }
        }

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override void Start()
        {
            base.Start();
            // Capturing keeps move and up events arriving while the cursor leaves the navigator
            // during a drag.
            Mouse.Capture((IInputElement)IoC.Navigator);
            if (IoC.StatusBar != null)
            {
                IoC.StatusBar.Message =
                    IoC.LanguageIsEnglish
                        ? "Stretch a rectangle upon those objects that should be selected"
                        : @"Зажатой кнопкой мыши растяните рамку над теми объектами, которые нужно выделить";
            }
        }

        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            base.FinishOrCancel(newAlgo);
            // The rectangle is removed here rather than in Finish, so cancelling also takes it off
            // the scene.
            IoC.Scene.RemoveVisualObject(_rectangle);
            Mouse.Capture(null);
        }

        public enum Modes
        {
            Intersects = 0,
            Contains = 1
        }

        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (_firstMovement)
                {
                    IoC.Scene.AddVisualObject(_rectangle);
                    // The rectangle starts at the corrected cursor position, and that point
                    // becomes the fixed anchor for all later moves.
                    _rectangle.Location = CorrectedMouseLocation;
                    _rectangle.Render(false);
                    _mouseDownLocation = _rectangle.Location;
                    _firstMovement = false;
                }
                else
                    UpdateSelectionRectangle();
            }
        }

        private void UpdateSelectionRectangle()
        {
            Point currentLocation = CorrectedMouseLocation;
            // Normalises the rectangle so Location is always the top-left corner whatever the drag
            // direction. For an anchor of (100,50) and a cursor at (40,80), Location is (40,50),
            // Width is 60 and Height is 30, and the mode is Intersects because 40 is left of 100.
            _rectangle.Location = new Point(Math.Min(currentLocation.X, _mouseDownLocation.X),
                Math.Min(currentLocation.Y, _mouseDownLocation.Y));
            _rectangle.Width = Math.Abs(currentLocation.X - _mouseDownLocation.X);
            _rectangle.Height = Math.Abs(currentLocation.Y - _mouseDownLocation.Y);
            Modes mode = UpdateCurrentMode(currentLocation);
            _rectangle.InnerColor = mode == Modes.Contains ? ColorForContainsMode : ColorForIntersectsMode;
            // Rendering is queued for idle time instead of running on every mouse move.
            UIHelpers.InvokeOnIdle(() => _rectangle.Render(false));
        }

        private Modes UpdateCurrentMode(Point mousePosition)
        {
            // A cursor exactly at the anchor's X counts as Intersects.
            return _currentMode = mousePosition.X > _mouseDownLocation.X ? Modes.Contains : Modes.Intersects;
        }

        public override void Finish()
        {
            base.Finish();
            // Recomputes the rectangle and mode from the final cursor position before the area is
            // built.
            UpdateSelectionRectangle();
            var selectedArea = new Rect(_rectangle.Location.X, _rectangle.Location.Y, _rectangle.Width,
                _rectangle.Height);
            // One side above 5 is enough, so a 3 by 40 band still selects.
            if (selectedArea.Width > MinRectSize || selectedArea.Height > MinRectSize)
            {
                var isFullyInside = _currentMode == Modes.Contains;
                List<IVisualObject> objectsToSelect =
                    IoC.Scene.AllObjects().Where(i => i.IsInside(selectedArea, isFullyInside)).ToList();

                // Without Ctrl the old selection is cleared first; with Ctrl the new objects are
                // added to it.
                if (IoC.Navigator.ControlIsPressed == false)
                    new ClearSelectionCommand().Execute().Register();

                new AddSelectedObjectsCommand(objectsToSelect.ToArray()).Execute().Register();
            }
        }

        public override void OnMouseUp(AlgorithmMouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Releasing any mouse button ends the selection, since the button is not checked.
            Finish();
        }
    }

}
