/*
 * Lets the user pick and drag background images in the scene. Start switches the scene to the
 * background display mode and saves the navigator cursor, and FinishOrCancel clears the selection
 * and restores that cursor. Mouse-down hit-tests the click and either selects the image under it
 * or clears the selection. Mouse-move then drags every selected background image by how far the
 * corrected mouse position moved since the last event.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX
{
    /// <summary>
    /// Алгоритм редактирования фона: выделение и перемещение фоновых изображений
    /// </summary>
    internal class BackgroundEditAlgorithm : ActionAlgorithm
    {
        #region Methods

        public override void Start()
        {
            base.Start();
            IoC.Scene.EnableDisplayMode(DisplayBackgroundMode.ModeId);
            _previousCursor = IoC.Navigator.Cursor;
            IoC.Navigator.Cursor = _previousCursor;
        }

        #endregion // Methods
        #region Overrides

        /// <summary>
        /// The base call always gets null, whatever newAlgo is passed in; the selection is then
        /// cleared as a registered command.
        /// </summary>
        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            base.FinishOrCancel(null);
            new ClearSelectionCommand().Execute().Register();
            IoC.Navigator.Cursor = _previousCursor;
        }

        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);

            // A middle-button press leaves the selection and the drag anchor unchanged.
            if (e.MiddleButton == MouseButtonState.Pressed)
                return;

            var hitRes = IoC.Navigator.HitTest(e);
            // A click on empty space or on any visual that is not a BackgroundImage drops the
            // selection, so later mouse moves drag nothing.
            if (hitRes == null || !(hitRes.VisualHit is BackgroundImage)) 
            {
				// сбрасываем имеющиеся выделения
                _selectedObject = null;
                new ClearSelectionCommand().Execute().Register();
                return;
            }

            Point postCorrectedPosition = CorrectedMouseLocation;
            // Storing the click point as the anchor makes the first drag step measure from where
            // the button went down.
            _lastMouseLocation = postCorrectedPosition;
            _selectedObject = hitRes.VisualHit as VisualObject;
            new SetSelectedObjectCommand(_selectedObject).Execute().Register();

            // A double-click with the left button also opens the properties panel for the newly
            // selected image.
            if (e.LeftButton == MouseButtonState.Pressed && e.ClickCount > 1)
            {
                IoC.Shell.PanelContainer.SetCurrentPanel(PropertiesPanelId);
            }
        }

        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);

            // _selectedObject only decides whether dragging happens; the move below applies to
            // every selected background image.
            if ((_selectedObject != null) && (e.LeftButton == MouseButtonState.Pressed))
            {
                Point postCorrectedPosition = CorrectedMouseLocation;
                // The step is current minus previous, so an anchor of (10,10) and a position of
                // (13,8) give a delta of (3,-2).
                var delta = Vector.Subtract((Vector)postCorrectedPosition, (Vector)_lastMouseLocation);
                _lastMouseLocation = postCorrectedPosition;

                foreach (BackgroundImage o in IoC.Scene.SelectedObjects.Where(o => o is BackgroundImage))
                {
                    o.Move(delta, postCorrectedPosition);
                    o.Render();
                }
            }
        }

        #endregion // Overrides


        #region Properties

        public override string Name { get { return IoC.LanguageIsEnglish ? "Editing Background" : "Редактирование фона"; } }

        public override Guid Id
        {
            get
            { return IdValue; }
        }

        public Guid IdValue = new Guid("3852c648-19d7-4efe-be5b-6d922b8fa81e");

        #endregion // Properties


        #region Fields

        public readonly Guid PropertiesPanelId = new Guid("001a7ea3-bafe-4008-8a25-d4c0282cfc3a");

        Point _lastMouseLocation;

        VisualObject _selectedObject;
        private Cursor _previousCursor;

        #endregion // Fields
    }
}
