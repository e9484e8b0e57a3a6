/*
 * Highlights the ribs of the scene's shown mine section and fits the viewport to them. It repeats
 * this whenever the shown section changes while ShowSelectedMineSectionMode is enabled. Start
 * saves the cursor, highlights and subscribes to the change event. A click that hits no visible
 * rib ends the algorithm. FinishOrCancel then unsubscribes, clears highlighting on all ribs,
 * disables the mode and restores the saved cursor.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Linq;
using System.Windows;


namespace BRASAREX
{
    class ShowSelectedMineSectionAlgorithm : ActionAlgorithm
    {
        public Guid IdValue = new Guid("b2d48af7-c8de-488a-8d9a-cce63c910857");

        /// <summary>
        /// Captured in Start and written back in FinishOrCancel.
        /// </summary>
        private System.Windows.Input.Cursor _previousCursor;

        public override string Name
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Showing selected mine section";
                return "Показ выбранного участка";
            }
        }

        public override Guid Id { get { return IdValue; } }


        public override void Start()
        {
            base.Start();
            _previousCursor = IoC.Navigator.Cursor;
            IoC.Navigator.Cursor = _previousCursor;
            HighlightMineSectionRibs();
            IoC.Scene.MineSectionShownChanged += MineSensorShownChanged;
        }


        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            // Unsubscribing first stops section changes from reaching this instance after it ends.
            IoC.Scene.MineSectionShownChanged -= MineSensorShownChanged;
            // Clears every highlighted rib in the scene, including ribs highlighted before this
            // algorithm started.
            UnhighlightRibs();
            IoC.Scene.DisableDisplayMode(ShowSelectedMineSectionMode.ModeId);
            IoC.Navigator.Cursor = _previousCursor;
            base.FinishOrCancel(newAlgo);
        }


        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);

            // A click on a visible rib keeps the algorithm running; any other click finishes it.
            if (IoC.Navigator.HitTestVisibleRib(e) != null)
                return;

            Finish();
        }


        private void HighlightMineSectionRibs()
        {
            // No shown section gives null, and ids that resolve to no rib are dropped; with
            // nothing left, highlighting and viewport stay unchanged.
            var ribs = IoC.Scene.MineSectionShown?.RibIds.Select(ribId => IoC.Scene.Rib(ribId)).Where(r => r != null).ToArray();
            if (ribs == null || ribs.Length == 0)
                return;

            foreach (var rib in ribs)
            {
                // Already highlighted ribs are skipped, so only ribs that change are re-rendered.
                if (rib.IsHighlighted)
                    continue;

                rib.IsHighlighted = true;
                rib.Render();
            }

            // The viewport is set to the content area of the found ribs, scaled to the screen, so
            // all of them are in view.
            var dataArea = IoC.Scene.ContentArea(ribs);
            var newViewport = IoC.Scene.ScaleToScreenSize(dataArea);
            IoC.Navigator.Viewport = newViewport;
        }


        private void UnhighlightRibs()
        {
            foreach (var rib in IoC.Scene.Ribs())
            {
                if (!rib.IsHighlighted)
                    continue;
                rib.IsHighlighted = false;
                rib.Render();
            }
        }


        private void MineSensorShownChanged(object o, EventArgs e)
        {
            // Section changes are ignored while the mode is disabled; otherwise the old highlight
            // is cleared before the new section is highlighted.
            if (!IoC.Scene.HasDisplayModeEnabled(ShowSelectedMineSectionMode.ModeId))
                return;

            UnhighlightRibs();
            HighlightMineSectionRibs();
        }
    }
}
