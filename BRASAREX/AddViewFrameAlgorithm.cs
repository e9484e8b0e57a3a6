/*
 * Lets the user drag out a rectangle on the scene and turns it into a new view frame. OnMouseDown
 * adds one preview rectangle to the scene the first time and records the anchor point.
 * OnMouseMove, while the left button is held, stretches the rectangle from that anchor to the
 * cursor. OnMouseUp calls Finish, which copies the rectangle's bounds and the current geolocation
 * projection settings into a ViewFrame and adds it to the scene. FinishOrCancel removes the
 * preview rectangle if it was ever added.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;


namespace BRASAREX
{
    class AddViewFrameAlgorithm : ActionAlgorithm
    {
        public Guid IdValue = new Guid("cb056561-3b07-44a5-a97d-4aeb89e2864d");

        /// <summary>
        /// One rectangle instance is reused for the whole drag; _rectWasAdded makes sure it is
        /// added to the scene only once and tells FinishOrCancel whether it has to be removed.
        /// </summary>
        private readonly RectangleElement _rectangle = new RectangleElement();
        /// <summary>
        /// Fixed corner of the drag, taken from the last left-button press; the opposite corner
        /// follows the mouse.
        /// </summary>
        private Point _mouseDownLocation;
        private bool _rectWasAdded;

        public override string Name
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Adding Area";
                return "Добавление участка";
            }
        }

        public override Guid Id { get { return IdValue; } }


        public override void Start()
        {
            base.Start();
            if (IoC.StatusBar != null)
            {
                IoC.StatusBar.Message = IoC.LanguageIsEnglish ?
                    "Stretch a rectangle holding the left mouse button" :
                    "Зажатой кнопкой мыши растяните область, а потом отпустите кнопку";
            }
        }


        public override void Finish()
        {
            // The frame number is the current frame count plus one, e.g. with 3 frames already in
            // the scene the new one is named "Area 4".
            var name = IoC.LanguageIsEnglish ? "Area " : "Участок ";
            // Any projection other than parallel is stored as oblique.
            var projectionType = IoC.Geolocation.ProjectionType == ProjectionTypes.Parallel ? (int)ProjectionTypes.Parallel : (int)ProjectionTypes.Oblique;
            // Projection settings are read from the geolocation at the moment Finish runs, so the
            // frame keeps the settings in effect when the mouse was released.
            double groundRotationAngle = IoC.Geolocation.GroundRotationAngle;
            double oyAngle = IoC.Geolocation.OYAngle;
            double oyDistortion = IoC.Geolocation.OYDistortion;
            double overheadAngle = IoC.Geolocation.OverheadAngle;
            double ozDistortion = IoC.Geolocation.OZDistortion;

            var viewFrame = new ViewFrame
            {
                Name = name + (IoC.Scene.ViewFrames.Count() + 1),
                TopLeftX = _rectangle.Location.X,
                TopLeftY = _rectangle.Location.Y,
                Width = _rectangle.Width,
                Height = _rectangle.Height,

                ProjectionType = projectionType,
                GroundRotationAngle = groundRotationAngle,
                OYAngle = oyAngle,
                OYDistortion = oyDistortion,
                OverheadAngle = overheadAngle,
                OZDistortion = ozDistortion
            };

            IoC.Scene.AddViewFrame(viewFrame);
            base.Finish();
        }


        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            base.FinishOrCancel(newAlgo);
            if (_rectWasAdded)
                IoC.Scene.RemoveVisualObject(_rectangle);
        }


        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Only the left button starts a drag; other buttons leave the rectangle and the anchor
            // as they were.
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            if (!_rectWasAdded)
            {
                IoC.Scene.AddVisualObject(_rectangle);
                _rectangle.Render();
                _rectWasAdded = true;
            }

            _mouseDownLocation = CorrectedMouseLocation;
        }


        public override void OnMouseUp(AlgorithmMouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Finish runs on every mouse-up, so releasing without moving creates a frame from
            // whatever bounds the rectangle last had.
            Finish();
        }


        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            var location = CorrectedMouseLocation;
            // Min and Abs keep the size non-negative whichever way the drag goes: anchor (10, 20)
            // and mouse (4, 30) give Location (4, 20), Width 6, Height 10.
            _rectangle.Location = new Point(Math.Min(location.X, _mouseDownLocation.X), Math.Min(location.Y, _mouseDownLocation.Y));
            _rectangle.Width = Math.Abs(location.X - _mouseDownLocation.X);
            _rectangle.Height = Math.Abs(location.Y - _mouseDownLocation.Y);
            _rectangle.Render();
        }
    }
}
