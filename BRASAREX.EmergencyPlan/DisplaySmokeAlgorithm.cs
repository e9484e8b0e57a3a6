/*
 * Lets the user choose a smoke source on a rib and shows how the smoke spreads from it. While no
 * source is fixed, hovering over a rib moves the fire symbol and writes the segment and offset
 * into ErPlan. A left click fixes that point, runs a static or dynamic distribution task, and
 * replaces the status bar message with the smoke timeline. Finishing or cancelling restores the
 * status bar and display modes, clears the source and the smoke flags, and redraws the cached
 * ribs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PrintEngine;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Алгоритм, позволяющий отображать распространение смога от локального источника.
    /// </summary>
    internal class DisplaySmokeAlgorithm : AlgorithmBase
    {
        /// <summary>
        /// Id returns this field, so the algorithm's identity is whatever value it holds.
        /// </summary>
        public Guid IdValue = new Guid("26810e2f-bbf2-4f0c-878e-f7008a7dd39b");

        /// <summary>
        /// Cache of the scene's ribs that is used for redrawing and for clearing smoke; it is
        /// refilled on Start and on every scene reload.
        /// </summary>
        private readonly List<IRib> _ribs = new List<IRib>();

        /// <summary>
        /// One symbol instance is reused for every move and click, and hit tests skip it.
        /// </summary>
        private readonly FireElement _fireSymbol = new FireElement();

        /// <summary>
        /// Once this is FireIsSet, mouse moves stop moving the symbol; RemoveFireSymbol sets it
        /// back.
        /// </summary>
        private SmokeDisplayModes _smokeMode = SmokeDisplayModes.FireIsNotSet;

        private static DisplaySmokeAlgorithm _default;

        private SmokeDistributionTask DynamicSmokeDistributionTask { get; set; } = new SmokeDistributionTask();

        private StaticSmokeDistributionTask StaticSmokeDistributionTask { get; set; } = new StaticSmokeDistributionTask();

        /// <summary> Конструктор </summary>
        public DisplaySmokeAlgorithm()
        {
            IoC.Scene.SceneReloaded += (o, e) => ReloadRibs();
        }

        /// <summary>
        /// Created on first read and then shared; OnMouseDown runs the calculation on this
        /// instance.
        /// </summary>
        public static DisplaySmokeAlgorithm Default => _default ?? (_default = new DisplaySmokeAlgorithm());

        private void ReloadRibs()
        {
            _ribs.Clear();
            _ribs.AddRange(IoC.Scene.Ribs());
        }

        #region Overrides of AlgorithmBase

        /// <inheritdoc />
        public override string Name => IoC.LanguageIsEnglish ? "Display smoke" : "Показать задымление";

        /// <inheritdoc />
        public override Guid Id => IdValue;

        public override void Start()
        {
            base.Start();
            new ClearSelectionCommand().Execute().Register();

            // The regular rib smoke mode stays off while the algorithm runs, and FinishOrCancel
            // turns it back on.
            IoC.Scene.DisableDisplayMode(DisplayRibSmokeMode.ModeId);

            ReloadRibs();

            if (IoC.StatusBar != null)
                IoC.StatusBar.Message =
                    IoC.LanguageIsEnglish
                        ? "Click on a rib to select the location of the smoke source, Esc to cancel"
                        : "Щелкните на выработку для выбора местоположения источника задымления, Esc - отмена";
        }

        /// <inheritdoc />
        public override void OnMouseDown(AlgorithmMouseEventArgs eventArgs)
        {
            base.OnMouseDown(eventArgs);

            if (eventArgs.LeftButton != MouseButtonState.Pressed)
                return;

            var mousePosition = CorrectedMouseLocation;
            // The fire symbol is excluded from the hit test so that a click on it still reaches
            // the rib underneath.
            var hitResult = IoC.Navigator.HitTestVisualObject(eventArgs, visualObject => !Equals(visualObject, _fireSymbol));

            if (!(hitResult is IRib rib))
                return;

            if (eventArgs.LeftButton != MouseButtonState.Pressed)
                return;

            SetFireLocation(rib, mousePosition);

            // Fixes the source, so OnMouseMove returns early from now on.
            _smokeMode = SmokeDisplayModes.FireIsSet;

            // Passing true initializes both tasks before the calculation runs.
            Default.ShowSmokeDistribution(true);

            if (IoC.StatusBar != null)
            {
                // Saves the current status bar state so that RestoreSettings in FinishOrCancel can
                // bring it back.
                IoC.StatusBar.SaveCurrentSettings();
                IoC.StatusBar.MessageUI = SmokeTimeLine.Default;
            }
            

            SmokeTimeLine.Default.Refresh();
            RenderRibs();
        }

        /// <summary>
        /// Обработка события OnMouseMove.
        /// </summary>
        public override void OnMouseMove(AlgorithmMouseEventArgs eventArgs)
        {
            base.OnMouseMove(eventArgs);
            if (_smokeMode == SmokeDisplayModes.FireIsSet)
            {
                return;
            }
            var rib = IoC.Navigator.HitTestVisibleRib(eventArgs);
            if (rib is not null)
            {
                // Even while hovering, this overwrites the ErPlan source segment and offset.
                SetFireLocation(rib, CorrectedMouseLocation);
            }
            else
            {
                RemoveFireSymbol();
            }
        }

        #endregion

        #region Algorithm Setup and Run

        internal void ShowSmokeDistribution(bool initializeAlgorithm = false)
        {
            if (initializeAlgorithm)
            {
                // The dynamic task gets the current ventilation mode, while the static task gets
                // null.
                DynamicSmokeDistributionTask.Initialize(new CurrentQsVentMode());
                StaticSmokeDistributionTask.Initialize(null);
                // The run that saves to the scheme forces zero duration, so it always uses the
                // static task. The display run on the next line then uses the configured duration.
                CalculateSmokeDistribution(true);
            }
            CalculateSmokeDistribution();
            IoC.Scene.Refresh();
        }

        /// <summary>
        /// Converts the source position into a fraction of the rib's screen length. For example,
        /// with segments of 30, 20 and 50 (rib length 100) and the source 10 into the third
        /// segment, the loop sums 50 and the result is (50 + 10) / 100 = 0.6.
        /// </summary>
        private void CalculateSmokeDistribution(bool saveToScheme = false)
        {
            var smokeSegment = ErPlan.SmokeSourceRibSegment;
            var smokeRib = smokeSegment?.Rib;
            if (smokeRib is null)
            {
                return;
            }
            var smokeEventOffset = ErPlan.SmokeSourceRibSegmentOffset;
            var ribLength = smokeRib.ScreenLength();
            // A zero-length rib is given length 1e-4, which keeps the division finite.
            if (ribLength < double.Epsilon)
            {
                ribLength = 1e-4;
            }
            var length = 0d;
            foreach (var segment in smokeRib.Segments)
            {
                if (segment == smokeSegment)
                {
                    break;
                }
                length += segment.ScreenLength();
            }
            var smokeSpreadingDuration = saveToScheme ? 0 : ErPlan.SmokeSpreadingDuration;
            var smokeRelativeTime = (length + smokeEventOffset) / ribLength;
            // A duration of zero or less selects the static task, and a positive duration selects
            // the time-based dynamic task.
            if (smokeSpreadingDuration.CompareTo(0) <= 0)
            {
                StaticSmokeDistributionTask.Run(smokeSegment.Rib, smokeRelativeTime, saveToScheme);
            }
            else
            {
                DynamicSmokeDistributionTask.Run(smokeSegment.Rib, smokeRelativeTime, smokeSpreadingDuration, saveToScheme);
            }
        }

        #endregion

        #region Helpers

        private void RenderRibs()
        {
            // Drawing is deferred until the UI is idle, so _ribs is read at that later time.
            UIHelpers.InvokeOnIdle(() =>
            {
                foreach (var rib in _ribs)
                    rib.Render();
            });
        }

        private void ClearSmoke()
        {
            // Clearing the source makes CalculateSmokeDistribution and AddOrRefreshFireSymbol
            // return early until a new one is set.
            ErPlan.SmokeSourceRibSegment = null;

            foreach (var rib in _ribs)
                rib.SetHasSmoke(false);

            SmokeDistributionMethod.CleanUp();
        }

        private void SetFireLocation(IRib rib, Point mousePosition)
        {
            var segment = rib.ClosestSegment(mousePosition, out Point location);

            ErPlan.SmokeSourceRibSegment = segment;
            // The offset is measured from the segment's FromNode to the closest point on the
            // segment.
            ErPlan.SmokeSourceRibSegmentOffset = segment.FromNode.Location.DistanceTo(location);

            AddOrRefreshFireSymbol();
        }
        
        private void AddOrRefreshFireSymbol()
        {
            var smokeSegment = ErPlan.SmokeSourceRibSegment;
            var smokeEventOffset = ErPlan.SmokeSourceRibSegmentOffset;
            if (smokeSegment?.Rib is null)
            {
                return;
            }
            // The symbol position is rebuilt from the stored segment and offset, so it reflects
            // what ErPlan holds rather than the raw mouse point.
            var screenCoordinate = GeometryExtensions.ExtendSegment(smokeSegment.FromNode.Location, smokeSegment.ToNode.Location, smokeEventOffset);
            _fireSymbol.Location = screenCoordinate;
            
            IoC.Scene.AddVisualObject(_fireSymbol);
            _fireSymbol.Render();
        }

        private void RemoveFireSymbol()
        {
            _smokeMode = SmokeDisplayModes.FireIsNotSet;
            IoC.Scene.RemoveVisualObject(_fireSymbol);
        }

        #endregion

        #region Finish & Cancel

        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            // The steps mirror Start in reverse: the status bar saved on click is restored, and
            // the smoke mode disabled in Start is re-enabled.
            new ClearSelectionCommand().Execute();

            if (IoC.StatusBar != null)
                IoC.StatusBar.RestoreSettings();

            IoC.Scene.EnableDisplayMode(DisplayRibSmokeMode.ModeId);

            RemoveFireSymbol();

            ClearSmoke();
            RenderRibs();

            // Turns off the dynamic smoke mode, so it does not stay on after the algorithm ends.
            IoC.Scene.DisableDisplayMode(DisplayDynamicSmokeMode.ModeId);

            base.FinishOrCancel();
        }

        #endregion
    }
}
