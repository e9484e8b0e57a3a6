/*
 * Drives the interactive emergency-plan mode as a single shared algorithm. Start caches the
 * scene's ribs and position nodes, switches to the escapeways view and the position list panel,
 * and installs a hover tooltip. Mouse moves keep that tooltip on the hovered position or rib item.
 * A left-click on a position dims the other positions and renders the ribs for it; a left-click on
 * a rib marks the positions that apply under the current ventilation mode; other clicks clear
 * everything. FinishOrCancel undoes the display changes. Static helpers snapshot and restore rib
 * flows and end-node temperatures, and a critical fire power search can be restarted, each call
 * cancelling the previous one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;

using BRASAREX.AirflowProperties;
using BRASAREX.EmergencyPlan.Tasks.AirflowStability;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class ErPlanAlgorithm : AlgorithmBase
    {
        /// <summary>
        /// Walked by RenderRibs and RestoreRibs; ReloadRibsAndPositions refills it on Start and on
        /// every scene reload.
        /// </summary>
        private readonly List<IRib> _ribs = new List<IRib>();
        /// <summary>
        /// Holds both Position and PositionCopy nodes, so every opacity and applicability pass
        /// covers copies too.
        /// </summary>
        private readonly List<INode> _positions = new List<INode>();
        /// <summary>
        /// Ids of positions whose file a left-click has already opened; only the key is consulted.
        /// </summary>
        private readonly Dictionary<Guid, Boolean> _appliedPositions = new Dictionary<Guid, Boolean>();

        private ErPlanAlgorithm()
        {
            // Attached once for the life of the singleton, so the caches follow scene reloads even
            // while the algorithm is not running.
            IoC.Scene.SceneReloaded += (o, e) => ReloadRibsAndPositions();
        }

        public static ErPlanAlgorithm Default => _default ?? (_default = new ErPlanAlgorithm());

        private readonly PositionToolTipForm _toolTipForm = new PositionToolTipForm();

        public Guid IdValue = new Guid("7a554092-eb6b-4b76-9416-97e2e5e47511");

        public const double MinimumOpacity = 0.2;

        /// <summary>
        /// Id of the object whose tooltip is showing, or Guid.Empty for none; lets OnMouseMove skip
        /// redrawing while the pointer stays on one object.
        /// </summary>
        private Guid _activeObjectId = Guid.Empty;
        /// <summary>
        /// Panel that was current before Start; FinishOrCancel switches back only when this is not
        /// null.
        /// </summary>
        private Guid? _previousPanelId = null;

        private INode _selectedPosition;
        /// <summary>
        /// Last clicked rib; ShowDangerousPositions falls back to it when called without a rib.
        /// </summary>
        private IRib _selectedRib;

        public VentMode CurrentVentMode
        {
            get { return _currentVentMode; }
            set
            {
                // Null is ignored, so the mode keeps its last non-null value.
                if (value == null)
                {
                    return;
                }

                _currentVentMode = value;
            }
        }

        private VentMode _currentVentMode;

        private void ReloadRibsAndPositions()
        {
            _ribs.Clear();
            _ribs.AddRange(IoC.Scene.Ribs());

            _positions.Clear();
            _positions.AddRange(IoC.Scene.Nodes(Position.CodeValue));
            _positions.AddRange(IoC.Scene.Nodes(PositionCopy.CodeValue));

            _appliedPositions.Clear();
        }

        public override String Name => IoC.LanguageIsEnglish ? "Applying Emergency Plan" : "Задействование";

        public override Guid Id => IdValue;

        public override void Start()
        {
            base.Start();

            new ClearSelectionCommand().Execute().Register();
            ReloadRibsAndPositions();

            if (IoC.Navigator != null)
            {
                IoC.Navigator.Cursor = Cursors.Arrow;
                IoC.Navigator.ToolTip = null;
                // If this assignment throws InvalidOperationException, the navigator is left
                // without a tooltip and Start carries on.
                try
                {
                    IoC.Navigator.ToolTip = _toolTipForm;
                }
                catch (InvalidOperationException)
                {
                }
            }

            // Обновлять статус бар.
            if (IoC.StatusBar != null)
            {
                IoC.StatusBar.Message = IoC.LanguageIsEnglish
                    ? "Click on a hazard to apply the emergency response plan (right-click to clear the selection)"
                    : "Щелкните на позицию для ее задействования (правая кнопка - снять выделение)";
            }

            // Escapeways view also makes WhiteNotUsedRibTemplate skip its white fill.
            ErPlan.ViewMode = ErPlan.ViewModes.Escapeways;
            ErPlan.RescuePartyId = null;
            CurrentVentMode = new CurrentQsVentMode();

            _previousPanelId = IoC.Shell?.PanelContainer?.CurrentPanelId;
            IoC.Shell?.PanelContainer?.SetCurrentPanel(PositionListPanel.Default.Id);
        }


        // Событие MouseMove происходит даже тогда, когда мы кликаем на объекте.
        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);

            bool show = false;
            var node = IoC.Navigator.HitTestVisibleNode(e);
            if (node?.ItemCode == Position.CodeValue ||
                node?.ItemCode == PositionCopy.CodeValue)
            {
                // Still over the same position: keep the tooltip as it is.
                if (_activeObjectId == node.Id)
                {
                    return;
                }

                _activeObjectId = node.Id;
                _toolTipForm.DisplayPosition(node);
                show = true;
            }

            // Checked after positions, so when both are hit the rib item's text replaces the
            // position's, and its id is compared with the position id just stored.
            var ribItem = IoC.Navigator.HitTestVisibleRibItem(e);
            if (ribItem != null)
            {
                if (_activeObjectId == ribItem.Id)
                {
                    return;
                }

                _activeObjectId = ribItem.Id;
                _toolTipForm.DisplayRibItem(ribItem);
                show = true;
            }

            if (!show)
            {
                _toolTipForm.IsOpen = false;
                // Resetting the id lets the next hover, even over the previous object, show its
                // tooltip again.
                _activeObjectId = Guid.Empty;
            }
        }


        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.MiddleButton == MouseButtonState.Pressed)
            {
                return;
            }

            var node = IoC.Navigator.HitTestVisualObject(e);
            if (node != null)
            {
                // Only Position and PositionCopy nodes count; anything else leaves null, which the
                // list call below treats as a reset.
                _selectedPosition = node as INode;
                if (_selectedPosition?.ItemCode != Position.CodeValue && _selectedPosition?.ItemCode != PositionCopy.CodeValue)
                {
                    _selectedPosition = null;
                }

                // Покажем выбранную позицию в списке с конкретными опасностями отдельно.
                PositionListVM.Default?.ShowOnlyOnePosition(_selectedPosition);
                _selectedRib = node as IRib;

                // Both highlight branches need the left button, so a right-click ends in
                // ClearSelection.
                if (_selectedPosition != null && e.LeftButton == MouseButtonState.Pressed)
                {
                    new SetSelectedObjectCommand(_selectedPosition).Execute();
                    PositionProperties.RenderWithCopies(_selectedPosition);
                    HighlightPosition(_selectedPosition);
                    // Selection is applied again after HighlightPosition has re-rendered the
                    // positions.
                    new SetSelectedObjectCommand(_selectedPosition).Execute();

                    // The file opens only on the first left-click per position id since the last
                    // reload: click A opens it, click A again does nothing, a scene reload re-arms
                    // it.
                    if (!_appliedPositions.ContainsKey(_selectedPosition.Id))
                    {
                        PositionListVM.OpenFileIfNeeded(_selectedPosition);
                        _appliedPositions.Add(_selectedPosition.Id, true);
                    }

                    return;
                }

                if (_selectedRib != null && e.LeftButton == MouseButtonState.Pressed)
                {
                    new SetSelectedObjectCommand(_selectedRib).Execute();
                    HighlightRib(_selectedRib);
                    new SetSelectedObjectCommand(_selectedRib).Execute();

                    return;
                }

                ClearSelection();
            }
            else
            {
                ClearSelection();
            }
        }

        private void ClearSelection()
        {
            new ClearSelectionCommand().Execute();

            // Сброс выбранной опасности.
            PositionListVM.Default?.ShowOnlyOnePosition(null);

            RestoreInitialDisplay(false);
        }

        /// <summary>
        /// Entries are appended and never cleared, so each call adds another snapshot of every rib,
        /// and RestoreSomeRibsState replays all of them in order, leaving a rib saved twice with
        /// the later values.
        /// </summary>
        public static void SaveSomeRibsState()
        {
            foreach (var rib in IoC.Scene.Ribs())
            {
                var q = BRASAREX.AirflowProperties.RibProperties.GuaranteedQ(rib);
                GuaranteeRibQs.Add((rib, q));

                var fromNodeT = BRASAREX.AirflowProperties.RibEndNodeProperties.AirT(rib.FromNode);
                var toNodeT = BRASAREX.AirflowProperties.RibEndNodeProperties.AirT(rib.ToNode);
                RibNodesTemperatures.Add((rib, fromNodeT, toNodeT));
            }
        }

        public static void RestoreSomeRibsState()
        {
            // Guaranteed flows are written back unconditionally; temperatures below only where
            // they differ from the saved value.
            foreach (var item in GuaranteeRibQs)
            {
                var rib = item.rib;
                var guaranteedQ = item.guaranteedQ;

                BRASAREX.AirflowProperties.RibProperties.SetGuaranteedQ(rib, guaranteedQ);
            }

            foreach (var item in RibNodesTemperatures)
            {
                var rib = item.rib;
                var initialFromNodeT = item.fromNodeT;
                var initialToNodeT = item.toNodeT;

                var fromNode = rib.FromNode;
                var toNode = rib.ToNode;

                var newFromNodeT = BRASAREX.AirflowProperties.RibEndNodeProperties.AirT(fromNode);
                var newToNodeT = BRASAREX.AirflowProperties.RibEndNodeProperties.AirT(toNode);

                // A node shared by several ribs appears in several entries; once the first write
                // restores it, later entries holding the same value compare equal and skip the
                // write.
                if (newFromNodeT != initialFromNodeT)
                {
                    BRASAREX.AirflowProperties.RibEndNodeProperties.SetAirT(fromNode, initialFromNodeT);
                }

                if (newToNodeT != initialToNodeT)
                {
                    BRASAREX.AirflowProperties.RibEndNodeProperties.SetAirT(toNode, initialToNodeT);
                }
            }
        }

        private static readonly IList<(IRib rib, Double guaranteedQ)> GuaranteeRibQs =
            new List<(IRib rib, Double guaranteedQ)>();

        private static readonly IList<(IRib rib, Double fromNodeT, Double toNodeT)> RibNodesTemperatures =
            new List<(IRib rib, Double fromNodeT, Double toNodeT)>();

        public async void StartFindingCriticalHeatPower()
        {
            // Cancel pending operation if any.
            if (_findingCriticalHeatPowerToken != null)
            {
                try
                {
                    // Cancel signals the running search, Dispose releases its source and the 100
                    // ms delay comes before the new source is installed; exceptions here are
                    // swallowed so the new run still starts.
                    _findingCriticalHeatPowerToken.Cancel();
                    _findingCriticalHeatPowerToken.Dispose();
                    await Task.Delay(100);
                }
                catch (Exception)
                {
                }
            }

            // The old task cancels itself because it use the _findingCriticalHeatPowerToken.
            var tokenSource = new CancellationTokenSource();

            try
            {
                _findingCriticalHeatPowerToken = tokenSource;

                // Subscribed per run and removed in finally, so the ribbon-flag handler stays
                // attached only while this run awaits.
                FindCritialFirePowerTask.Canceled += FindCritialFirePowerTaskOnCanceled;

                // Cancellation surfaces here; both catch blocks return early, leaving the field to
                // whichever newer call cancelled this run.
                await FindCritialFirePowerTask.RunAsync(tokenSource.Token);
            }
            catch (TaskCanceledException)
            {
                // Task has been canceled.
                return;
            }
            catch (OperationCanceledException)
            {
                // Operation has been canceled.
                return;
            }
            finally
            {
                FindCritialFirePowerTask.Canceled -= FindCritialFirePowerTaskOnCanceled;
            }

            // A newer run owns the current token; leave it alone.
            if (!ReferenceEquals(_findingCriticalHeatPowerToken, tokenSource))
            {
                return;
            }

            // Finish.
            try
            {
                // Example: call B replaces the field while call A is awaiting; A then returns
                // above, and only B disposes and clears its own source.
                _findingCriticalHeatPowerToken.Dispose();
            }
            catch (Exception)
            {
            }

            _findingCriticalHeatPowerToken = null;
        }

        private void FindCritialFirePowerTaskOnCanceled(Object sender, EventArgs e)
        {
            RibbonBrasarexTabVM.Default.DisplayFindingCriticalHeatPower = false;
        }

        private FindCritialFirePowerTask FindCritialFirePowerTask { get; } =
            new FindCritialFirePowerTask();

        private CancellationTokenSource _findingCriticalHeatPowerToken;

        private void HighlightPosition(INode selectedPosition)
        {
            if (selectedPosition == null)
            {
                throw new ArgumentNullException(nameof(selectedPosition));
            }

            RestoreInitialDisplay(false);

            // Working from the main position lets a copy and its main position highlight together.
            var mainPosition = PositionProperties.MainPosition(selectedPosition);

            UpdatePositionsOpacity(mainPosition);

            // Positions marked for all ribs skip rib rendering; RestoreInitialDisplay has already
            // set CurrentPosition to null.
            if (!PositionProperties.IsForAllRibs(selectedPosition))
            {
                ErPlan.CurrentPosition = mainPosition;
                RenderRibs();
            }
        }

        private void UpdatePositionsOpacity(INode selectedPosition)
        {
            foreach (var pos in _positions)
            {
                // Positions whose main position is the given one get full opacity, the rest
                // MinimumOpacity (0.2); each is rendered at once.
                pos.VisualOpacity = ReferenceEquals(selectedPosition, PositionProperties.MainPosition(pos)) ? 1D : MinimumOpacity;
                pos.Render();
            }
        }

        private void RestorePositions()
        {
            foreach (var pos in _positions)
            {
                pos.VisualOpacity = 1D;
                pos.IsHighlighted = false;
                pos.Render();
            }
        }

        internal void RenderRibs()
        {
            // Deferred to idle time, so ribs render with ErPlan.CurrentPosition as it stands when
            // the callback runs; ToList copies Items so rendering an item cannot disturb the
            // enumeration.
            UIHelpers.InvokeOnIdle(() =>
            {
                foreach (var rib in _ribs)
                {
                    rib.Render();

                    foreach (var item in rib.Items.ToList())
                    {
                        item.Render();
                    }
                }
            });
        }

        private void RestoreRibs()
        {
            UIHelpers.InvokeOnIdle(() =>
            {
                foreach (var rib in _ribs)
                {
                    // Besides re-rendering, this clears the reserve-escapeway-always-shown flag on
                    // every cached rib.
                    RibProperties.SetReserveEscapewayAlwaysShown(rib, false);
                    rib.Render();

                    foreach (var item in rib.Items.ToList())
                    {
                        item.Render();
                    }
                }
            });
        }

        private void HighlightRib(IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            ErPlan.CurrentPosition = null;
            RenderRibs();
            ShowDangerousPositions(rib);
            // Runs after ShowDangerousPositions, so applicability flags are set before opacity is
            // assigned and positions are rendered.
            ShowPositionLocation(rib);
        }

        private void ShowPositionLocation(IRib rib)
        {
            foreach (var pos in _positions)
            {
                var mainPos = PositionProperties.MainPosition(pos);
                var ribs = PositionProperties.Ribs(mainPos).ToList();

                // Lit when its main position lists this rib or the position itself is marked for
                // all ribs; otherwise dimmed.
                if (ribs.Any(l => l.RibId == rib.Id))
                {
                    pos.VisualOpacity = 1D;
                }
                else
                {
                    if (PositionProperties.IsForAllRibs(pos))
                    {
                        pos.VisualOpacity = 1D;
                    }
                    else
                    {
                        pos.VisualOpacity = MinimumOpacity;
                    }
                }

                pos.Render();
            }
        }

        internal void ShowDangerousPositions(IRib rib = null)
        {
            // With no argument the last clicked rib is used; with none, nothing happens.
            if (rib is null)
            {
                rib = _selectedRib;
            }

            if (rib is null)
            {
                return;
            }

            // Every cached position loses its applicable flag first, so flags from a previously
            // selected rib do not remain.
            ClearDangerousPositions();

            var task = new ApplicablePositionSelectionTask();
            var positions = task.SelectPositions(rib, CurrentVentMode);

            foreach (var position in positions.ToList())
            {
                PositionProperties.SetIsApplicable(position, true);
                PositionProperties.RenderWithCopies(position);
            }
        }

        private void ClearDangerousPositions()
        {
            foreach (var position in _positions)
            {
                PositionProperties.SetIsApplicable(position, false);
                position.Render();
            }
        }

        private void RestoreInitialDisplay(Boolean clearSmoke)
        {
            // Drops the current position, clears applicable flags, then queues the rib restore and
            // resets position opacity.
            ErPlan.CurrentPosition = null;
            ClearDangerousPositions();
            RestoreRibs();
            RestorePositions();
        }

        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            new ClearSelectionCommand().Execute();
            RestoreInitialDisplay(false);
            ClearDangerousPositions();

            // When the next algorithm is ViewExitTimeAlgorithm or ViewGroupExitTimeAlgorithm, this
            // restore and the ApplyingErPlanMode switch-off below are skipped, so that mode stays
            // enabled for it; a null newAlgo takes the full path.
            if (newAlgo?.Id != ViewExitTimeAlgorithm.IdValue
                && newAlgo?.Id != ViewGroupExitTimeAlgorithm.IdValue)
            {
                RestoreInitialDisplay(true);
            }

            var navigator = IoC.Navigator;
            if (navigator.ToolTip != null)
            {
                ((ToolTip)navigator.ToolTip).IsOpen = false;
            }

            navigator.ToolTip = null;
            navigator.Cursor = Cursors.Arrow;

            if (newAlgo?.Id != ViewExitTimeAlgorithm.IdValue
                && newAlgo?.Id != ViewGroupExitTimeAlgorithm.IdValue)
            {
                IoC.Scene.DisableDisplayMode(ApplyingErPlanMode.ModeId);
            }

            new ClearSelectionCommand().Execute();

            if (_previousPanelId != null)
            {
                IoC.Shell?.PanelContainer?.SetCurrentPanel(_previousPanelId.Value);
            }

            PositionListVM.Default?.ShowOnlyOnePosition(null);

            // newAlgo is not passed on to the base.
            base.FinishOrCancel();
        }

        public void ClearFindingCriticalHeatPowerArtifacts()
        {
        }

        private static ErPlanAlgorithm _default;
    }
}
