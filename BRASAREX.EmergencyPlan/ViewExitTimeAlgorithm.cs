/*
 * An interactive path-selection algorithm that times a walk along the selected path through the
 * network of ribs and reports it. Start saves and switches display modes, shows the measuring
 * panel, records whether any rib carries accident smoke, subscribes to shell and path-change
 * events, and computes times. FinishOrCancel restores the saved modes and panel and unsubscribes,
 * so each Start must be paired with it. A computation walks the path from its first end node,
 * timing each segment from its length and a dip-dependent worker speed. Per-rib times and
 * per-segment tuples are then sent as ChangeExitTimeMessage and handed to MeasureExitTimeForm.
 */
using BRASAREX.AirflowCalculation;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;

namespace BRASAREX.EmergencyPlan
{
    public class ViewExitTimeAlgorithm : SelectPathAlgorithm
    {
        public static readonly Guid IdValue = new Guid("dda27496-eedf-40a6-9179-322e8f0e2ec0");
        private static readonly Guid DisplayRibEndNodesModesId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");
        /// <summary>
        /// Shell event ids handled in OnShellEvent: a settings change recalculates, the time graph
        /// opens the form, and export runs the form's export without showing it.
        /// </summary>
        public static readonly Guid ChangeMeasureWorkerSettingsEventId = new Guid("e696e4bc-6429-4ea8-903d-e245f273f4f9");
        public static readonly Guid ShowTimeGraphEventId = new Guid("808f128d-20b4-4d06-b438-cb5437483c3c");
        public static readonly Guid ExportToExcelEventId = new Guid("8dbddf41-f00f-4216-a6ee-9299d1881544");
        /// <summary>
        /// Only the initial list capacity; longer paths still grow the list.
        /// </summary>
        private const int capacity = 512;

        public override Guid Id => IdValue;

        /// <summary>
        /// One entry per rib in walking order, cleared at the start of every computation.
        /// </summary>
        private List<double> RibsTimeToExit { get; }
        private IRib[] AllRibs { get; set; }
        /// <summary>
        /// Static and shared by all instances, and replaced by each constructor. Items are speed,
        /// time in smoke and time outside smoke, one tuple per segment.
        /// </summary>
        private static List<Tuple<double, double, double>> SegmentsSpeedTimeData { get; set; }

        public static ViewExitTimeAlgorithm Default { get; private set; }

        private bool _displayRibEndNodes;
        private bool _displayNotPassableRibs;
        /// <summary>
        /// Display state saved in Start so FinishOrCancel can put it back.
        /// </summary>
        private Guid? _previousPanelId;
        /// <summary>
        /// Overwritten by each constructor; ShowExitTimeForm throws if it is null, while the timing
        /// itself reads RegulationsService.Default.
        /// </summary>
        private static RegulationsService _rescuerService;
        /// <summary>
        /// Only whether this is empty is read, through HasSmoke, which switches segment timing and
        /// the self-rescuer total to smoke-aware mode.
        /// </summary>
        private readonly List<(Guid ribId, double start, double end)> SmokeInRibs = new List<(Guid ribId, double start, double end)>();

        public ViewExitTimeAlgorithm(RegulationsService rescuerService = null)
        {
            Default = this;
            RibsTimeToExit = new List<double>(capacity);
            SegmentsSpeedTimeData = new List<Tuple<double, double, double>>(1024);
            _rescuerService = rescuerService;
        }

        public override string Name
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return  "Измерение времени хода в самоспасателях";
                }
                return "Measuring Exit Time";
            }
        }

        /// <summary>
        /// PopulateSmokeRibs must run before CalculateExitTime because HasSmoke feeds the timing.
        /// Existing display states are recorded before being changed.
        /// </summary>
        public override void Start()
        {
            _displayRibEndNodes = IoC.Scene.HasDisplayModeEnabled(DisplayRibEndNodesModesId);
            IoC.Scene.EnableDisplayMode(DisplayRibEndNodesModesId);

            _displayNotPassableRibs = IoC.Scene.HasDisplayModeEnabled(DisplayNotPassableRibsMode.ModeId);
            IoC.Scene.DisableDisplayMode(DisplayNotPassableRibsMode.ModeId);
            IoC.Scene.EnableDisplayMode(DisplaySmokeMovementRibsMode.ModeId);

            IShellPanelService panelContainer = IoC.Shell?.PanelContainer;
            _previousPanelId = panelContainer?.CurrentPanelId;

            MeasureWorkerExitTimePanel.Default.PanelIsVisible = true;

            panelContainer?.AddPanel(MeasureWorkerExitTimePanel.Default);
            panelContainer?.SetCurrentPanel(MeasureWorkerExitTimePanel.Default.Id);

            PopulateSmokeRibs();
            CalculateExitTime();

            if (IoC.Shell != null)
            {
                IoC.Shell.OnShellEvent += OnShellEvent;
            }

            SelectedPathChanged += OnSelectedPathChanged;

            base.Start();
        }

        /// <summary>
        /// A snapshot taken at Start; smoke changed later is not seen until the algorithm is
        /// started again.
        /// </summary>
        private void PopulateSmokeRibs()
        {
            SmokeInRibs.Clear();
            foreach (var rib in IoC.Scene.Ribs())
            {
                if (rib.HasAccidentSmoke())
                {
                    SmokeInRibs.Add((rib.Id, rib.AccidentSmokeEnd(), rib.AccidentSmokeStart()));
                }
            }
        }

        private void OnSelectedPathChanged(object sender, EventArgs e)
        {
            CalculateExitTime();
        }

        /// <summary>
        /// The checks are independent ifs. A settings change refreshes the labels before
        /// recomputing, so the labels show the new settings.
        /// </summary>
        private void OnShellEvent(object sender, ShellEventArgs e)
        {
            if (e.EventId == ChangeMeasureWorkerSettingsEventId)
            {
                UpdateAllTextLabels();
                ShowFirstAndLastLabels(true);
                CalculateExitTime();
            }

            if (e.EventId == ShowTimeGraphEventId)
            {
                ShowExitTimeForm();
            }

            if (e.EventId == ExportToExcelEventId)
            {
                ShowExitTimeForm(true);
            }
        }

        /// <summary>
        /// Ignores the end node and rejects only ribs marked not passable.
        /// </summary>
        protected override Func<IRibEndNode, IRib, bool> PathFilter => (_, rib) => !rib.IsNotPassable();

        /// <summary>
        /// Sums the segment times and appends one tuple per segment to the shared list without
        /// clearing it, so callers clear it first. Example: a 120-long segment with WorkerSpeed 1
        /// gives speed 60 and time 2; if half of it is in smoke, the tuple is (60, 1, 1).
        /// </summary>
        public double TimeToExit(IRib rib, bool alongRib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            RegulationsService rescuerService = RegulationsService.Default;

            double value = 0;

            foreach (var segment in rib.Segments)
            {
                double segmentDip = segment.Dip;
                // Walking against the rib flips the dip sign, so the same slope counts as climbing
                // one way and descending the other.
                segmentDip *= alongRib ? 1 : -1;

                double segmentLength = segment.RealLength();

                // Scaled by 60; the labels built from these times are shown in minutes. A speed of
                // zero gives infinity, not an exception, because this is double division.
                double speed = rescuerService.WorkerSpeed(segmentDip) * 60;
                double time = segmentLength / speed;
                double timeWithSmoke = SegmentValueWithSmoke(segment, time);
                double timeWithOutSmoke = time - timeWithSmoke;
                value += time;

                SegmentsSpeedTimeData.Add(new Tuple<double, double, double>(speed, timeWithSmoke, timeWithOutSmoke));
            }

            return value;
        }

        /// <summary>
        /// Times the stretch from the path's first end node up to the given node. It overwrites
        /// RibsTimeToExit, SegmentsSpeedTimeData and AllRibs with that stretch.
        /// </summary>
        private double TimeToExit(IRibEndNode findedRibEndNode)
        {
            double value = 0;
            IRibEndNode previousNode = SelectedPath.FirstEndNode;

            List<IRib> ribs = GetRibsToPath(findedRibEndNode);

            RibsTimeToExit.Clear();
            SegmentsSpeedTimeData.Clear();
            foreach (IRib rib in ribs)
            {
                // A rib is walked along its direction when it is entered at FromNode. The opposite
                // end becomes the entry node for the next rib.
                bool alongRib = previousNode == rib.FromNode;
                double timeToExit = TimeToExit(rib, alongRib);
                RibsTimeToExit.Add(timeToExit);
                value += timeToExit;

                previousNode = alongRib ? rib.ToNode : rib.FromNode;
            }
            AllRibs = ribs.ToArray();

            return value;
        }

        /// <summary>
        /// The same walk for caller-supplied ribs and start node; it also replaces the shared
        /// lists, which then describe these ribs rather than the selected path.
        /// </summary>
        public double PathTimeInSelectedRibs(IRib[] ribs, IRibEndNode firstEndNode)
        {
            double value = 0;
            IRibEndNode previousNode = firstEndNode;

            RibsTimeToExit.Clear();
            SegmentsSpeedTimeData.Clear();
            foreach (IRib rib in ribs)
            {
                bool alongRib = previousNode == rib.FromNode;
                double timeToExit = TimeToExit(rib, alongRib);
                RibsTimeToExit.Add(timeToExit);
                value += timeToExit;

                previousNode = alongRib ? rib.ToNode : rib.FromNode;
            }
            AllRibs = ribs.ToArray();

            return value;
        }

        /// <summary>
        /// Returns the part of a segment's time that lies inside the rib's smoke span, scaling by
        /// overlap. Example: segment covering 0.4–1.0 of the rib, smoke 0.3–0.5, overlap 0.1 of a
        /// 0.6 span, so 6 minutes gives 1.
        /// </summary>
        private double SegmentValueWithSmoke(IRibSegment segment, double value)
        {
            var rib = segment.Rib;
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // With no smoky rib in the scene the whole time is returned, so Item2 holds the full
            // segment time and Item3 zero.
            if (!HasSmoke)
            {
                return value;
            }

            double ribLength = rib.RealLength();
            double smokeStart = rib.AccidentSmokeStart();
            double smokeEnd = rib.AccidentSmokeEnd();
            // The segment's start as a fraction of rib length, from segments with lower Index.
            // Example: earlier segments of 40 in a 100-long rib give 0.4.
            double segmentSmokeStart = segment.Rib.Segments.Where(s => s.Index < segment.Index).Sum(s => s.RealLength() / ribLength);
            double segmentSmokeEnd = segmentSmokeStart + segment.RealLength() / ribLength;

            // No overlap with the smoke span contributes no smoke time.
            if (segmentSmokeEnd.CompareTo(smokeStart) <= 0 || segmentSmokeStart.CompareTo(smokeEnd) >= 0)
            {
                return 0;
            }

            if (segmentSmokeStart.CompareTo(smokeStart) >= 0 && segmentSmokeEnd.CompareTo(smokeEnd) <= 0)
            {
                return value;
            }

            double simokeStart = Math.Max(smokeStart, segmentSmokeStart);
            double smokeLength = segmentSmokeEnd - segmentSmokeStart;

            double lengthWithSmoke = Math.Min(smokeEnd, segmentSmokeEnd) - simokeStart;

            return lengthWithSmoke / smokeLength * value;
        }

        private string GetEndNodeLabel(IRibEndNode findedRibEndNode)
        {
            return GetTimeLabel(TimeToExit(findedRibEndNode));
        }

        /// <summary>
        /// A time of exactly zero yields an empty label rather than "0 min".
        /// </summary>
        private string GetTimeLabel(double time, string labelPrefix = "", bool withEnter = false)
        {
            if (time.CompareTo(0) != 0)
            {
                return labelPrefix + GetStringRoundValue(time) + " " + (IoC.LanguageIsEnglish ? "min" :"мин") + (withEnter ? "\n" : string.Empty);
            }
            return string.Empty;
        }

        /// <summary>
        /// Walks the path backwards from its last end and starts collecting once the node before a
        /// rib equals the target. Example: n0–r1–n1–r2–n2–r3–n3 with target n1 returns [r1]; target
        /// n3 returns all ribs.
        /// </summary>
        private List<IRib> GetRibsToPath(IRibEndNode findedRibEndNode)
        {
            var returnRibs = new List<IRib>();

            IRibEndNode node = SelectedPath.LastEndNode;
            var evaluationRibs = SelectedPath.Ribs.Reverse().ToList();
            bool needSaveRibs = findedRibEndNode == node;

            foreach (IRib rib in evaluationRibs)
            {
                if (needSaveRibs)
                {
                    returnRibs.Add(rib);
                }
                var previousNode = node == rib.FromNode ? rib.ToNode : rib.FromNode;

                if (previousNode == findedRibEndNode)
                {
                    needSaveRibs = true;
                }

                node = previousNode;
            }

            // The reversal restores forward order for the forward timing walk.
            return returnRibs.ToArray().Reverse().ToList();
        }



        /// <summary>
        /// Always times the whole path to LastEndNode, so the shared lists describe the full route
        /// even after a node label was computed for a shorter stretch.
        /// </summary>
        private void CalculateExitTime()
        {
            if (HasSelectedPath)
            {
                TimeToExit(SelectedPath.LastEndNode);
            }
            else
            {
                RibsTimeToExit.Clear();
                SegmentsSpeedTimeData.Clear();
            }

            CalculateCommonExitTime();

            CalculateExitTimeBySelfRescuer();
        }

        private void CalculateCommonExitTime()
        {
            IoC.MessageMediator.Send(new ChangeExitTimeMessage(
                RibsTimeToExit.Sum(), null, null, null, ExitTimeTypes.ByTime, false));
        }

        /// <summary>
        /// With the option off no self-rescuer message is sent at all. In smoke only smoke time
        /// counts. The percentage is time over rated duration: 30 over 40 gives 75; a duration of
        /// zero gives null.
        /// </summary>
        private void CalculateExitTimeBySelfRescuer()
        {
            TimeMovementOptions timeMovementOptions = TimeMovementOptions.Default;

            if (!timeMovementOptions.ConsiderSelfRescuerDuration)
            {
                return;
            }

            double timeToExit = 0;
            string comment = string.Empty;
            double selfRescuerDurationTime = timeMovementOptions.SelfRescuerDurationTime;

            if (HasSmoke)
            {
                comment += IoC.Language.IsEnglish ? "In smoke zone" : "В зоне задымления";
                timeToExit = SegmentsSpeedTimeData.Sum(ribInfo => ribInfo.Item2);
            }
            else
            {
                timeToExit = RibsTimeToExit.Sum();
            }

            if(timeToExit.CompareTo(selfRescuerDurationTime) > 0)
            {
                if (!string.IsNullOrEmpty(comment))
                {
                    comment += "\n";
                }

                comment += (IoC.LanguageIsEnglish 
                    ? "Exceeding the residence time by the working volume of the self-rescuer." 
                    : "Превышение времени пребывания по рабочему объему самоспасателя.");
            }

            IoC.MessageMediator.Send(new ChangeExitTimeMessage(timeToExit, selfRescuerDurationTime,
                selfRescuerDurationTime.CompareTo(0) > 0 ? Math.Round((timeToExit / selfRescuerDurationTime) * 100, 2) : (double?)null,
                comment, ExitTimeTypes.BySelfRescuer, false));
        }

        /// <summary>
        /// Banker's rounding to whole minutes: 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        private static string GetStringRoundValue(double value)
        {
            return Math.Round(value, 0, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Return finishes, which opens the result form. Escape returns false and leaves the key to
        /// the caller.
        /// </summary>
        public override bool OnKeyDown(AlgorithmKeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Finish();
                return true;
            }

            if (e.Key == Key.Escape)
            {
                return false;
            }

            return base.OnKeyDown(e);
        }

        /// <summary>
        /// Restores each display mode only where Start changed it: RibEndNodes is turned off only
        /// if it was off before, and NotPassableRibs is turned back on if it was on. The smoke
        /// movement mode is always turned off.
        /// </summary>
        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            IoC.Scene.DisableDisplayMode(DisplaySmokeMovementRibsMode.ModeId);

            IShellPanelService panelContainer = IoC.Shell?.PanelContainer;

            if (_previousPanelId.HasValue)
            {
                panelContainer?.SetCurrentPanel(_previousPanelId.Value);
            }
            panelContainer?.RemovePanel(MeasureWorkerExitTimePanel.Default.Id);

            if (!_displayRibEndNodes)
            {
                IoC.Scene.DisableDisplayMode(DisplayRibEndNodesModesId);
            }

            if (_displayNotPassableRibs)
            {
                IoC.Scene.EnableDisplayMode(DisplayNotPassableRibsMode.ModeId);
            }

            if(IoC.Shell != null)
            {
                IoC.Shell.OnShellEvent -= OnShellEvent;
            }

            SelectedPathChanged -= OnSelectedPathChanged;
            base.FinishOrCancel();
        }

        /// <summary>
        /// The form is shown before base.Finish runs.
        /// </summary>
        public override void Finish()
        {
            ShowExitTimeForm();
            base.Finish();
        }

        /// <summary>
        /// Throws when no RegulationsService was supplied, even for export only. Without a path it
        /// shows a message and returns.
        /// </summary>
        private void ShowExitTimeForm(bool onlyExport = false)
        {
            if (_rescuerService == null)
            {
                throw new ArgumentNullException(nameof(_rescuerService));
            }
            if (!HasSelectedPath)
            {
                IoC.MessageBox.ShowMessage(IoC.LanguageIsEnglish ? "Path not found." : "Не выбран путь.");
                return;
            }

            var measureExitTime = new MeasureExitTimeForm(SelectedPath, RibsTimeToExit, AllRibs, SegmentsSpeedTimeData)
            {
                Owner = IoC.Shell.OwnerForDialogs
            };
            if (onlyExport)
            {
                measureExitTime.Export();
            }
            else
            {
                measureExitTime.ShowDialog();
            }
        }


        /// <summary>
        /// A path with no ribs counts as no selection.
        /// </summary>
        private bool HasSelectedPath => SelectedPath != null && SelectedPath.Ribs.Any();
        private bool HasSmoke => SmokeInRibs.Any();
        /// <summary>
        /// Clicking an end node labels it with the time from the path start to that node.
        /// </summary>
        protected override string GetPathValueByEndNode(IRibEndNode ribEndNode) => GetEndNodeLabel(ribEndNode);

        protected override bool ShowLabelByClick => true;

        protected override bool UpdateLabelsOnPathChange => true;

        protected override bool ShowFirstAndLastLabelsOnPathChange => true;
    }
}
