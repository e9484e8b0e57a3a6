/*
 * Works out how long a mine rescue group takes to walk a path the user picks on the scene, and how
 * much oxygen it uses on the way, then checks the result against temperature, respirator and
 * oxygen limits. Start saves the scene's display state, shows the measuring panel and takes a
 * snapshot of the smoked ribs. It then subscribes to path and shell events, and each change reruns
 * CalculateResidenceTime, which publishes ChangeExitTimeMessage results. The TimeToExit overloads
 * walk the path rib by rib and segment by segment, filling shared instance lists that each walk
 * clears first. Callers copy those lists before they start another walk. FinishOrCancel restores
 * the saved display state and unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using BRASAREX.AirflowCalculation;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.EmergencyPlan
{
    public class ViewGroupExitTimeAlgorithm : SelectPathAlgorithm
    {
        public static readonly Guid IdValue = new Guid("ccf464e6-7a2e-4cfb-8aae-8897da59eb93");

        /// <summary>
        /// Initial capacity for the per-rib result lists; the lists still grow past it.
        /// </summary>
        private const int capacity = 512;

        /// <summary>
        /// Whether the rib end node display mode was already on before Start, so FinishOrCancel
        /// only turns it off if Start turned it on.
        /// </summary>
        private bool _displayRibEndNodes;
        /// <summary>
        /// Whether the not-passable display mode was on before Start, which turns it off;
        /// FinishOrCancel turns it back on only in that case.
        /// </summary>
        private bool _displayNotPassableRibs;
        /// <summary>
        /// Panel that was current before Start switched to the measuring panel; restored on finish
        /// or cancel.
        /// </summary>
        private Guid? _previousPanelId;
        /// <summary>
        /// Rib mean air temperatures above this or below UnacceptableTemperatureBelowZero make a
        /// rib unselectable and stop the temperature check.
        /// </summary>
        public const int UnacceptableTemperatureAboveZero = 40;
        public const int UnacceptableTemperatureBelowZero = -20;
        /// <summary>
        /// Rounded temperatures from MinComfortTemperature up to but not including this value put
        /// no limit on the stay in the temperature check.
        /// </summary>
        public const int MaxComfortTemperature = 27;
        public const int MinComfortTemperature = 0;

        /// <summary>
        /// Static and overwritten by every constructor call, so the last constructed instance
        /// decides which service all label, assistance and smoke coefficient code reads.
        /// </summary>
        private static RegulationsService _rescuerService;
        /// <summary>
        /// Table of smoke coefficients; OrderedSmokeCoefficients puts the displayed one first and
        /// the other two after it, and ShowExitTimeForm reports each one's index in this table.
        /// </summary>
        public static readonly double[] AllSmokeCoefficients = { 2, 1.43, 1 };

        private static readonly Guid DisplayRibEndNodesModesId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

        public static readonly Guid ChangeMeasureGroupSettingsEventId = new Guid("49086828-07e8-41e1-86a6-927a983f0a46");
        public static readonly Guid ShowTimeGraphEventId = new Guid("a8e0d1d0-65d0-422a-a7ab-dd814bc7e72a");
        public static readonly Guid ExportToExcelEventId = new Guid("d0b4a681-a0e2-4861-bf36-e796b690a71a");

        public override Guid Id => IdValue;

        /// <summary>
        /// Per-rib (time, oxygen) totals for the displayed smoke coefficient from the latest path
        /// walk, in walking order; the caller of the single-rib TimeToExit appends them.
        /// </summary>
        private List<Tuple<double, double>> RibsTimeToExitAndOxygenFlow { get; }
        /// <summary>
        /// Two per-rib (time, oxygen) lists for the two non-displayed smoke coefficients, in the
        /// same order as the ribs.
        /// </summary>
        private List<Tuple<double, double>>[] RibsTimeToExitAndOxygenFlowOthersSmokeCoeff { get; }
        /// <summary>
        /// Per-segment (speed, time, oxygen) lists: index 0 for the displayed coefficient, 1 and 2
        /// for the other two coefficients in OrderedSmokeCoefficients order.
        /// </summary>
        private List<Tuple<double, double, double>>[] SegmentsSpeedTimeOxygen { get; }
        /// <summary>
        /// Per-segment (speed, time, oxygen) for the parts of segments outside the smoke, computed
        /// with the breathable atmosphere work types.
        /// </summary>
        private List<Tuple<double, double, double>> BreathableSegmentsSpeedTimeOxygen { get; }

        /// <summary>
        /// Last constructed instance, set in the constructor.
        /// </summary>
        public static ViewGroupExitTimeAlgorithm Default { get; private set; }

        public override string Name => IoC.LanguageIsEnglish ? "Measuring Group Exit Time" : "Измерение времени хода горноспасателей";

        /// <summary>
        /// Snapshot of smoked ribs taken in Start; the tuple stores the smoke end fraction before
        /// the start fraction. HasSmoke and GetWorkType read only this snapshot, so smoke changed
        /// after Start is not seen until Start runs again.
        /// </summary>
        private readonly List<(Guid ribId, double end, double start)> SmokeInRibs = new List<(Guid, double, double)>();

        public ViewGroupExitTimeAlgorithm(RegulationsService rescuerService = null)
        {
            Default = this;
            // All result lists are allocated once here and cleared by Clear before each path walk,
            // so their contents always belong to the latest walk.
            RibsTimeToExitAndOxygenFlow = new List<Tuple<double, double>>(capacity);
            RibsTimeToExitAndOxygenFlowOthersSmokeCoeff = new[]
            {
                new List<Tuple<double, double>>(capacity),
                new List<Tuple<double, double>>(capacity)
            };
            SegmentsSpeedTimeOxygen = new[]
            {
                new List<Tuple<double, double, double>>(1024),
                new List<Tuple<double, double, double>>(1024),
                new List<Tuple<double, double, double>>(1024)
            };
            BreathableSegmentsSpeedTimeOxygen = new List<Tuple<double, double, double>>(1024);

            _rescuerService = rescuerService;
        }

        /// <summary>
        /// Every display mode change is paired with a saved flag or an undo in FinishOrCancel.
        /// Smoke must be collected before the first calculation, because the work types and segment
        /// times depend on it. base.Start runs last, after the handlers are attached.
        /// </summary>
        public override void Start()
        {
            _displayRibEndNodes = IoC.Scene.HasDisplayModeEnabled(DisplayRibEndNodesModesId);
            IoC.Scene.EnableDisplayMode(DisplayRibEndNodesModesId);

            _displayNotPassableRibs = IoC.Scene.HasDisplayModeEnabled(DisplayNotPassableRibsMode.ModeId);
            // Not-passable ribs are hidden while measuring and impossible-movement ribs are shown
            // instead.
            IoC.Scene.DisableDisplayMode(DisplayNotPassableRibsMode.ModeId);

            IoC.Scene.EnableDisplayMode(DisplayImpossibleMovementRibsMode.ModeId);

            // The shell may be null, so every panel call is null-conditional.
            var service = IoC.Shell?.PanelContainer;
            _previousPanelId = service?.CurrentPanelId;

            MeasureGroupExitTimePanel.Default.PanelIsVisible = true;
            service?.AddPanel(MeasureGroupExitTimePanel.Default);
            service?.SetCurrentPanel(MeasureGroupExitTimePanel.Default.Id);

            PopulateSmokeRibs();
            CalculateResidenceTime();

            if (IoC.Shell != null)
            {
                IoC.Shell.OnShellEvent += OnShellEvent;
            }

            SelectedPathChanged += OnSelectedPathChanged;

            base.Start();
        }

        /// <summary>
        /// Rebuilds SmokeInRibs from every scene rib that has accident smoke, storing its id, smoke
        /// end and smoke start.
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

        private void OnSelectedPathChanged(object sender, EventArgs? e)
        {
            CalculateResidenceTime();
        }

        /// <summary>
        /// A settings change refreshes all labels and recalculates. The graph and export events
        /// both build the same exit time form, which is then shown as a dialog or only exported.
        /// </summary>
        private void OnShellEvent(object sender, ShellEventArgs e)
        {
            if (e.EventId == ChangeMeasureGroupSettingsEventId)
            {
                UpdateAllTextLabels();
                ShowFirstAndLastLabels(true);
                CalculateResidenceTime();
            }

            if (e.EventId == ShowTimeGraphEventId)
            {
                ShowExitTimeForm(false);
            }

            if (e.EventId == ExportToExcelEventId)
            {
                ShowExitTimeForm(true);
            }
        }

        #region TimeToExit

        /// <summary>
        /// Computes one rib's time and oxygen in walking direction. For each segment it works out a
        /// speed from the slope, the refined height and the work type, then scales speed and oxygen
        /// by smoke coefficient and keeps only the smoked or breathable share of the segment.
        /// Segment entries go into the shared lists, and totals for the two other coefficients go
        /// into RibsTimeToExitAndOxygenFlowOthersSmokeCoeff. The returned pair is (time, oxygen)
        /// for the displayed coefficient.
        /// </summary>
        private Tuple<double, double> TimeToExit(IRib rib, bool moveUp, bool alongRib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // This overload reads RegulationsService.Default, while the rest of the class reads
            // _rescuerService.
            var regulationsService = RegulationsService.Default;
            var timeMovementOptions = TimeMovementOptions.Default;

            var totalTime = 0.0;
            var timeHasBreathableSmoke = 0.0;
            var totalOthers0Time = 0.0;
            var totalOthers1Time = 0.0;
            var totalEndSmokeOxygenFlow = 0.0;
            var totalMiddleSmokeOxygenFlow = .0;
            var totalWithoutSmokeOxygenFlow = .0;

            IList<IRibSegment> segments;
            if (alongRib)
            {
                segments = rib.Segments;
            }
            else
            {
                // When walking against the rib, segments are taken in reverse so the per-segment
                // lists follow walking order.
                var reversedRibSegments = rib.Segments.Reverse();
                segments = reversedRibSegments.ToList();
            }

            var perimeter = BRASAREX.AirflowProperties.RibProperties.UserDefinedPerimeter(rib);
            var crossSectionArea = BRASAREX.AirflowProperties.RibProperties.CrossSectionArea(rib);

            // Index 0 is the displayed coefficient; elements 1 and 2 are the other two
            // coefficients, held as they stand in two and one.
            var smokeCoefs = OrderedSmokeCoefficients();

            var two = smokeCoefs.ElementAt(1);
            var one = smokeCoefs.ElementAt(2);

            foreach (var segment in segments)
            {
                // Only the size of the dip is used; the direction of movement comes in through
                // moveUp and the work type.
                var dip = Math.Abs(segment.Dip);
                var previousWorkType = GetWorkType(rib.Id, moveUp);
                var length = segment.RealLength();
                // Four times cross-section area over perimeter is the hydraulic diameter of the
                // airway, which is passed in as the height input.
                var refinedHeight = regulationsService.RefinedHeightRibRescueGroup(4.0 * (crossSectionArea / perimeter));
                var rescueGroupSpeed = regulationsService.RescueGroupSpeed(dip, refinedHeight, previousWorkType);
                // Breathable variants are used for the part of a segment outside the smoke; work
                // types without a variant map to themselves.
                var breathableWorkType = GetBreathableWorkType(previousWorkType);
                var breathableSpeed = regulationsService.RescueGroupSpeed(dip, refinedHeight, breathableWorkType);
                
                var displayRescueGroupSpeed = SpeedBySmokeCoefficient(segment, rescueGroupSpeed, regulationsService.DisplaySmokeCoefficient());
                var rescueGroupSpeed0 = SpeedBySmokeCoefficient(segment, rescueGroupSpeed, two);
                var rescueGroupSpeed1 = SpeedBySmokeCoefficient(segment, rescueGroupSpeed, one);

                var oxygenFlowTime = 0.0;
                var breathableOxygenFlowTime = 0.0;
                var oxygenFlowTime0 = 0.0;
                var oxygenFlowTime1 = 0.0;
                if (timeMovementOptions.ConsiderOxygenFlow)
                {
                    var oxygenFlow = regulationsService.RescueGroupOxygenFlow(dip, refinedHeight, previousWorkType);
                    var breathableOxygenFlow = regulationsService.RescueGroupOxygenFlow(dip, refinedHeight, breathableWorkType);
                    var displayOxygenFlow = OxygenFlowBySmokeCoefficient(segment, oxygenFlow, regulationsService.DisplaySmokeCoefficient());
                    var oxygenFlow0 = OxygenFlowBySmokeCoefficient(segment, oxygenFlow, two);
                    var oxygenFlow1 = OxygenFlowBySmokeCoefficient(segment, oxygenFlow, one);
                    // Oxygen is given per 100 length units, so a 250-unit segment at a flow of 12
                    // uses 12 * 2.5 = 30.
                    oxygenFlowTime = displayOxygenFlow * (length / 100);
                    breathableOxygenFlowTime = breathableOxygenFlow * (length / 100);
                    totalEndSmokeOxygenFlow += oxygenFlowTime;
                    oxygenFlowTime0 = oxygenFlow0 * (length / 100);
                    totalMiddleSmokeOxygenFlow += oxygenFlowTime0;
                    oxygenFlowTime1 = oxygenFlow1 * (length / 100);
                    totalWithoutSmokeOxygenFlow += oxygenFlowTime1;
                }

                // For the displayed coefficient only the smoked share of the segment counts here,
                // and the breathable share is added separately below when any smoke exists.
                // Without smoke anywhere, SegmentValueWithSmoke returns the time unchanged and the
                // breathable time is not added.
                var displayTime = SegmentValueWithSmoke(segment, length / displayRescueGroupSpeed);
                var breathableTime = SegmentValueWithSmoke(segment, length / breathableSpeed, true);

                totalTime += displayTime + (!HasSmoke ? 0 : breathableTime);

                // The other-coefficient times count only the smoked share and never add breathable
                // time.
                var time0 = SegmentValueWithSmoke(segment, length / rescueGroupSpeed0);
                totalOthers0Time += time0;
                var time1 = SegmentValueWithSmoke(segment, length / rescueGroupSpeed1);
                totalOthers1Time += time1;

                SegmentsSpeedTimeOxygen[0].Add(new Tuple<double, double, double>(displayRescueGroupSpeed, displayTime, oxygenFlowTime));
                SegmentsSpeedTimeOxygen[1].Add(new Tuple<double, double, double>(rescueGroupSpeed0, time0, oxygenFlowTime0));
                SegmentsSpeedTimeOxygen[2].Add(new Tuple<double, double, double>(rescueGroupSpeed1, time1, oxygenFlowTime1));

                BreathableSegmentsSpeedTimeOxygen.Add(Tuple.Create(breathableSpeed, breathableTime, breathableOxygenFlowTime));
            }

            RibsTimeToExitAndOxygenFlowOthersSmokeCoeff[0].Add(new Tuple<double, double>(totalOthers0Time, totalMiddleSmokeOxygenFlow));
            RibsTimeToExitAndOxygenFlowOthersSmokeCoeff[1].Add(new Tuple<double, double>(totalOthers1Time, totalWithoutSmokeOxygenFlow));

            return new Tuple<double, double>(totalTime, totalEndSmokeOxygenFlow);
        }

        /// <summary>
        /// A zero coefficient leaves the speed unchanged. When no rib has smoke, every segment is
        /// slowed by the coefficient; otherwise only segments of smoked ribs are, so a speed of 40
        /// with coefficient 2 becomes 20 in smoke and stays 40 elsewhere.
        /// </summary>
        private double SpeedBySmokeCoefficient(IRibSegment segment,  double speed, double smokeCoefficient)
        {
            if (smokeCoefficient.CompareTo(0) == 0)
            {
                return speed;
            }

            if (!HasSmoke)
            {
                return speed / smokeCoefficient;
            }

            return !segment.Rib.HasAccidentSmoke() ? speed : speed / smokeCoefficient;
        }

        /// <summary>
        /// With no smoke anywhere, the coefficient scales every segment's flow. With smoke present,
        /// unsmoked ribs keep the raw flow and smoked ribs get the scaled flow cut down to the
        /// smoked share of the segment.
        /// </summary>
        private double OxygenFlowBySmokeCoefficient(IRibSegment segment, double oxygenFlow, double smokeCoefficient)
        {
            var reducedOxygen = oxygenFlow * smokeCoefficient;

            if (!HasSmoke)
            {
                return reducedOxygen;
            }

            return !segment.Rib.HasAccidentSmoke() ? oxygenFlow : SegmentValueWithSmoke(segment, reducedOxygen);
        }

        /// <summary>
        /// Temporarily sets the shared operation type to victim transportation, because GetWorkType
        /// and the label code read that global option. It then walks the path from its last end
        /// node, and afterwards puts the previous type back.
        /// </summary>
        private Tuple<double, double> TimeToExitAsTransportation(IRibEndNode findedRibEndNode)
        {
            var timeMovementOptions = TimeMovementOptions.Default;

            var previousOperationType = timeMovementOptions.OperationType;

            timeMovementOptions.OperationType = RescuersOperationType.VictimTransportation;
            var totalTimeAndFlow = TimeToExit(findedRibEndNode, true);
            timeMovementOptions.OperationType = previousOperationType;

            return totalTimeAndFlow;
        }

        /// <summary>
        /// Walks from one end of the selected path to findedRibEndNode and returns the summed
        /// (time, oxygen). Forward it starts at the first end node; reversed it starts at the last.
        /// Clear runs first, so the shared lists hold only this walk's entries.
        /// </summary>
        private Tuple<double, double> TimeToExit(IRibEndNode findedRibEndNode, bool isReversed = false)
        {
            var totalTime = 0.0;
            var totalFlow = 0.0;
            var currentRibNode = isReversed ? SelectedPath.LastEndNode : SelectedPath.FirstEndNode;

            var ribs = isReversed ? GetRibsToReversedPath(findedRibEndNode) : GetRibsToPath(findedRibEndNode);

            Clear();

            foreach (var rib in ribs)
            {
                // A rib is walked along its direction when the node reached so far is its
                // FromNode. A level rib (zero elevation change) counts as moving up.
                var alongRib = currentRibNode == rib.FromNode;
                var moveUp = alongRib
                    ? (rib.ToNode.Elevation - rib.FromNode.Elevation) >= 0
                    : (rib.FromNode.Elevation - rib.ToNode.Elevation) >= 0;
                var ribTimeAndOxygenFlow = TimeToExit(rib, moveUp, alongRib);
                RibsTimeToExitAndOxygenFlow.Add(ribTimeAndOxygenFlow);
                totalTime += ribTimeAndOxygenFlow.Item1;
                totalFlow += ribTimeAndOxygenFlow.Item2;
                // Moves to the rib's far end, so the next rib's direction is judged from the node
                // actually reached.
                currentRibNode = alongRib ? rib.ToNode : rib.FromNode;
            }

            return new Tuple<double, double>(totalTime, totalFlow);
        }

        /// <summary>
        /// Empties every shared result list; a following walk appends into them from scratch.
        /// </summary>
        private void Clear()
        {
            this.RibsTimeToExitAndOxygenFlow.Clear();
            this.RibsTimeToExitAndOxygenFlowOthersSmokeCoeff[0].Clear();
            this.RibsTimeToExitAndOxygenFlowOthersSmokeCoeff[1].Clear();
            this.BreathableSegmentsSpeedTimeOxygen.Clear();

            foreach (var segmentsSpeedTimeOxygen in this.SegmentsSpeedTimeOxygen)
            {
                segmentsSpeedTimeOxygen.Clear();
            }
        }

        /// <summary>
        /// Builds the label text for a clicked end node, with an exploration leg and a
        /// transportation leg when the operation combines both. When InvalidWayException escapes
        /// the calculation, the path is cleared, the user is told, and an empty label is returned.
        /// </summary>
        private string GetEndNodeLabel(IRibEndNode findedRibEndNode)
        {
            try
            {
                if (IoC.StatusBar != null)
                {
                    IoC.StatusBar.Message = IoC.LanguageIsEnglish
                        ? "Click on an airway to set the rescue route, right click to cancel, Enter to finish, Esc to cancel"
                        : "Щелкните на выработках, которые нужно привязать, правая кнопка - отмена, Enter - завершение, Esc - отмена";
                }

                var totalTimeAndOxygenFlow = TimeToExit(findedRibEndNode);
                var (time, oxygenFlow) = totalTimeAndOxygenFlow;

                if (IsExploringWithTransportation)
                {
                    var reversedTotalTimeAndOxygenFlow = TimeToExitAsTransportation(findedRibEndNode);
                    var (reversedTime, reversedOxygenFlow) = reversedTotalTimeAndOxygenFlow;

                    return GetFromExploringToTransportationLabel(findedRibEndNode, time, oxygenFlow, reversedTime, reversedOxygenFlow);
                }

                return GetLabel(findedRibEndNode, time, oxygenFlow);
            }
            catch (InvalidWayException)
            {
                InvalidAccidentEliminationWay();
            }

            return String.Empty;
        }

        /// <summary>
        /// The exploration line ends with a newline and is followed by the assistance line, then
        /// the transportation line, which has no trailing newline.
        /// </summary>
        private string GetFromExploringToTransportationLabel(IRibEndNode findedRibEndNode, double time, double oxygenFlow, double reversedTime, double reversedOxygenFlow)
        {
            var prefixExploring = GetPrefixByOperation(RescuersOperationType.Exploring);
            var mainExploringLabel = GetTimeAndOxygenFlowLabel(time, oxygenFlow, prefixExploring, true) + GetAssistanceToVictimsLabel(findedRibEndNode);

            var prefixTransportation = GetPrefixByOperation(RescuersOperationType.VictimTransportation);
            var reversedTimeLabel = GetTimeAndOxygenFlowLabel(reversedTime, reversedOxygenFlow, prefixTransportation);

            return mainExploringLabel + reversedTimeLabel;
        }

        /// <summary>
        /// The operation prefix is shown only when assistance to victims is enabled in the options.
        /// </summary>
        private string GetLabel(IRibEndNode findedRibEndNode,  double time, double oxygenFlow)
        {
            var timeMovementOptions = TimeMovementOptions.Default;
            var prefix = GetPrefixByOperation(timeMovementOptions.OperationType);
            var timeLabel = GetTimeAndOxygenFlowLabel(time, oxygenFlow, timeMovementOptions.AssistanceToVictims ? prefix : "", true);

            return timeLabel + GetAssistanceToVictimsLabel(findedRibEndNode);
        }

        /// <summary>
        /// Adds the assistance-to-victims time where the victims are reached: at the last end node
        /// for exploring operations and at the first for transportation. The assistance oxygen is
        /// added at the same node only if no rib is smoked or the smoke reaches that node. Any
        /// other node, a missing path or disabled assistance gives an empty string.
        /// </summary>
        private string GetAssistanceToVictimsLabel(IRibEndNode findedRibEndNode)
        {
            if (!_rescuerService.IsAssistanceToVictims)
            {
                return String.Empty;
            }

            if (findedRibEndNode == null || !HasSelectedPath)
            {
                return String.Empty;
            }

            var operationType = TimeMovementOptions.Default.OperationType;

            var isTransportation = operationType == RescuersOperationType.VictimTransportation;
            var isNotTransportation = operationType == RescuersOperationType.Exploring ||
                                      operationType == RescuersOperationType.FromExploringToTransportation;

            var firstRib = SelectedPath.Ribs.FirstOrDefault();
            var lastRib = SelectedPath.Ribs.LastOrDefault();

            var isFirst = findedRibEndNode.Id == SelectedPath.FirstEndNode.Id;
            var isLast = findedRibEndNode.Id == SelectedPath.LastEndNode.Id;

            var isFirstWithSmoke = isFirst && (!HasSmoke || IsSmokedRibEndNode(firstRib, findedRibEndNode));
            var isLastWithSmoke = isLast && (!HasSmoke || IsSmokedRibEndNode(lastRib, findedRibEndNode));

            var transportationTimeAssistance = (isLast && isNotTransportation) || (isFirst && isTransportation);
            var transportationOxygenFlowAssistance = (isLastWithSmoke && isNotTransportation) ||
                                                     (isFirstWithSmoke && isTransportation);

            var resultTime = transportationTimeAssistance
                ? _rescuerService.AssistanceToVictimsTime
                : 0;

            var resultOxygenFlow = transportationOxygenFlowAssistance
                ? _rescuerService.AssistanceToVictimsVolume
                : 0;

            var titlePrefix = IoC.LanguageIsEnglish ? "Assistance to victims: " : "Оказание помощи пострадавшим: "; ;

            return GetTimeAndOxygenFlowLabel(resultTime, resultOxygenFlow, titlePrefix, true);
        }

        /// <summary>
        /// Returns an empty string for zero time; otherwise the rounded minutes with the prefix and
        /// an optional newline.
        /// </summary>
        private string GetTimeLabel(double time, string labelPrefix = "", bool withEnter = false)
        {
            if (time.CompareTo(0) == 0)
            {
                return string.Empty;
            }

            return labelPrefix + GetStringRoundValue(time) + " " +  (IoC.LanguageIsEnglish ? "min" : "мин") + (withEnter ? "\n" : string.Empty);
        }

        /// <summary>
        /// Empty only when both values are zero. The litres part appears only when oxygen is
        /// considered and nonzero. For example, 12.5 min and 300 litres with a prefix give
        /// "Exploration: 12 min, 300 lit" because of to-even rounding.
        /// </summary>
        private string GetTimeAndOxygenFlowLabel(double time, double oxygenFlow, string labelPrefix = "", bool withEnter = false)
        {
            if (time.CompareTo(0) == 0 && oxygenFlow.CompareTo(0) == 0)
            {
                return string.Empty;
            }

            var timeMovementOptions = TimeMovementOptions.Default;
            var suffix = timeMovementOptions.ConsiderOxygenFlow && oxygenFlow.CompareTo(0) != 0 ? ", " + GetStringRoundValue(oxygenFlow) + " " + (IoC.LanguageIsEnglish ? "lit" : "л") : string.Empty;

            return labelPrefix + GetStringRoundValue(time) + " " + (IoC.LanguageIsEnglish ? "min" : "мин") + suffix + (withEnter ? "\n" : string.Empty);
        }

        private static string GetPrefixByOperation(RescuersOperationType type)
        {
            return type switch
            {
                RescuersOperationType.Exploring => IoC.LanguageIsEnglish ? "Exploration: " : "Разведка: ",
                RescuersOperationType.VictimTransportation => IoC.LanguageIsEnglish ? "Transportation: " : "Транспортировка: ",
                RescuersOperationType.EliminationOfAnAccident => IoC.LanguageIsEnglish ? "Elimination Of AnAccident: " :"Ликвидация аварии: ",
                _ => ""
            };
        }

        /// <summary>
        /// Returns the path ribs from the first end node up to findedRibEndNode, in first-to-found
        /// order. It walks backward from the last end node and starts collecting only after passing
        /// the found node. For ribs A, B, C with nodes F, n1, n2, L, finding n1 gives [A] and
        /// finding L gives all three. Finding F, or a node off the path, gives an empty list.
        /// </summary>
        private List<IRib> GetRibsToPath(IRibEndNode findedRibEndNode)
        {
            var ribs = new List<IRib>();
            var currentRibEndNode = SelectedPath.LastEndNode;

            var reversedRibs = SelectedPath.Ribs.Reverse().ToList();
            var isFirst = findedRibEndNode == currentRibEndNode;

            foreach (var rib in reversedRibs)
            {
                if (isFirst)
                {
                    ribs.Add(rib);
                }

                var nextRibEndNode = currentRibEndNode == rib.FromNode ? rib.ToNode : rib.FromNode;

                if (nextRibEndNode == findedRibEndNode)
                {
                    isFirst = true;
                }

                currentRibEndNode = nextRibEndNode;
            }

            return ribs.ToArray().Reverse().ToList();
        }

        /// <summary>
        /// Returns the ribs from the last end node back to findedRibEndNode, in that walking order.
        /// Finding the last end node gives an empty list, and a node off the path gives every rib.
        /// </summary>
        private List<IRib> GetRibsToReversedPath(IRibEndNode findedRibEndNode)
        {
            var ribs = new List<IRib>();
            var currentRibEndNode = SelectedPath.LastEndNode;

            var reversedRibs = SelectedPath.Ribs.Reverse().ToList();

            if (findedRibEndNode == currentRibEndNode)
            {
                return ribs;
            }

            foreach (var rib in reversedRibs)
            {
                ribs.Add(rib);
                currentRibEndNode = currentRibEndNode == rib.FromNode ? rib.ToNode : rib.FromNode;

                if (currentRibEndNode == findedRibEndNode)
                {
                    break;
                }
            }

            return ribs;
        }

        /// <summary>
        /// Picks the rescuer work type from the shared operation type, the direction and smoke. A
        /// smoked rib uses the plain move types. An unsmoked rib uses the breathable atmosphere
        /// types when some other rib is smoked, and the plain types when none is. Accident
        /// elimination on a smoked rib shows the warning and clears the path, then still returns an
        /// elimination type. Unknown operations throw.
        /// </summary>
        private RescuersWorkType GetWorkType(Guid ribId, bool moveUp)
        {
            var hasSmoke = HasSmoke;
            var isSmokedRib = SmokeInRibs.Select(r => r.ribId).Contains(ribId);
            var operationType = TimeMovementOptions.Default.OperationType;

            if (operationType == RescuersOperationType.EliminationOfAnAccident && isSmokedRib)
            {
                InvalidAccidentEliminationWay();
            }

            return operationType switch
            {
                RescuersOperationType.Exploring => moveUp
                    ? (isSmokedRib ? RescuersWorkType.MoveUp : hasSmoke ? RescuersWorkType.MoveUpBreathableAtmosphere : RescuersWorkType.MoveUp)
                    : (isSmokedRib ? RescuersWorkType.MoveDown : hasSmoke ? RescuersWorkType.MoveDownBreathableAtmosphere : RescuersWorkType.MoveDown),
                RescuersOperationType.VictimTransportation => moveUp
                    ? (isSmokedRib ? RescuersWorkType.MoveUpLoad : hasSmoke ? RescuersWorkType.MoveUpLoadBreathableAtmosphere : RescuersWorkType.MoveUpLoad)
                    : (isSmokedRib ? RescuersWorkType.MoveDownLoad : hasSmoke ? RescuersWorkType.MoveDownLoadBreathableAtmosphere : RescuersWorkType.MoveDownLoad),
                RescuersOperationType.FromExploringToTransportation => moveUp
                    ? (isSmokedRib ? RescuersWorkType.MoveUp : hasSmoke ? RescuersWorkType.MoveUpBreathableAtmosphere : RescuersWorkType.MoveUp)
                    : (isSmokedRib ? RescuersWorkType.MoveDown : hasSmoke ? RescuersWorkType.MoveDownBreathableAtmosphere : RescuersWorkType.MoveDown),
                RescuersOperationType.EliminationOfAnAccident => moveUp ? RescuersWorkType.EliminationOfAnAccidentMoveUp : RescuersWorkType.EliminationOfAnAccidentMoveDown,
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        /// <summary>
        /// Clears the selected path before showing the message, so the calculations that follow see
        /// no path.
        /// </summary>
        private void InvalidAccidentEliminationWay()
        {
            ClearPath();

            var message = IoC.LanguageIsEnglish
                ? "The elimination of the accident occurs only in the non-backward atmosphere"
                : "Ликвидация аварии должна происходить только в незадымленной атмосфере";

            IoC.MessageBox.ShowMessage(message);
        }

        /// <summary>
        /// Maps each plain move type to its breathable atmosphere variant; elimination and
        /// breathable types are returned unchanged.
        /// </summary>
        private RescuersWorkType GetBreathableWorkType(RescuersWorkType workType)
        {
            return workType switch
                {
                    RescuersWorkType.MoveDown => RescuersWorkType.MoveDownBreathableAtmosphere,
                    RescuersWorkType.MoveUp => RescuersWorkType.MoveUpBreathableAtmosphere,
                    RescuersWorkType.MoveDownLoad => RescuersWorkType.MoveDownLoadBreathableAtmosphere,
                    RescuersWorkType.MoveUpLoad => RescuersWorkType.MoveUpLoadBreathableAtmosphere,
                    _ => workType,
            };
        }

        /// <summary>
        /// Runs the forward walk to the last end node and, for exploration followed by
        /// transportation, the reversed transportation walk. Each walk's lists are copied right
        /// away, because the next walk clears them. The rib list and the per-rib results stay in
        /// step index by index. With no path, all lists stay empty and the four checks publish zero
        /// totals.
        /// </summary>
        private void CalculateResidenceTime()
        {
            var allRibs = new List<IRib>();
            var allRibsTimeToExitAndOxygenFlow = new List<Tuple<double, double>>();
            var allSegmentsSpeedTimeOxygen = new List<Tuple<double, double, double>>();

            if (HasSelectedPath)
            {
                TimeToExit(SelectedPath.LastEndNode);
                allRibs.AddRange(SelectedPath.Ribs);
                allRibsTimeToExitAndOxygenFlow.AddRange(RibsTimeToExitAndOxygenFlow);
                allSegmentsSpeedTimeOxygen.AddRange(SegmentsSpeedTimeOxygen[0]);

                if (IsExploringWithTransportation)
                {
                    TimeToExitAsTransportation(SelectedPath.FirstEndNode);
                    allRibs.AddRange(SelectedPath.Ribs.Reverse());
                    allRibsTimeToExitAndOxygenFlow.AddRange(RibsTimeToExitAndOxygenFlow);
                    allSegmentsSpeedTimeOxygen.AddRange(SegmentsSpeedTimeOxygen[0]);
                }
            }

            CalculateCommonResidenceTime(allRibsTimeToExitAndOxygenFlow);
            CalculateResidenceTimeByTemperature(allRibs, allRibsTimeToExitAndOxygenFlow);
            CalculateResidenceTimeByRespirator(allRibs, allRibsTimeToExitAndOxygenFlow, allSegmentsSpeedTimeOxygen);
            CalculateOxygenFlow(allRibs, allRibsTimeToExitAndOxygenFlow, allSegmentsSpeedTimeOxygen);
        }

        /// <summary>
        /// Publishes total walking time plus assistance time when a path exists and assistance is
        /// enabled, with no limit or percentage.
        /// </summary>
        private void CalculateCommonResidenceTime(IEnumerable<Tuple<double, double>> ribsTimeToExitAndOxygenFlow)
        {
            var ribsTime = ribsTimeToExitAndOxygenFlow.Sum(ribInfo => ribInfo.Item1);

            if (HasSelectedPath && _rescuerService.IsAssistanceToVictims)
            {
                ribsTime += _rescuerService.AssistanceToVictimsTime;
            }

            IoC.MessageMediator.Send(new ChangeExitTimeMessage(ribsTime, null, null, null, ExitTimeTypes.ByTime, false));
        }

        /// <summary>
        /// Adds each rib's time divided by the time allowed at its mean temperature, so a result
        /// above 1 means the stay is too long. For example, 30 min at 30 degrees (limit 90) plus 20
        /// min at 35 degrees (limit 26) gives 0.333 + 0.769 = 1.103. The message then carries a
        /// total of 50, an allowed 50 / 1.103 = 45.3 and 110.26 percent. Ribs in the comfort band
        /// add neither time nor fraction.
        /// </summary>
        private void CalculateResidenceTimeByTemperature(IEnumerable<IRib> allRibs, IList<Tuple<double, double>> ribsTimeToExitAndOxygenFlow)
        {
            if (!TimeMovementOptions.Default.ConsiderAirTemperature)
            {
                return;
            }

            var result = 0.0;
            var totalTime = 0.0;
            var info = string.Empty;
            var isTotal = false;
            var i = 0;
            var stopString = IoC.LanguageIsEnglish ? "It is prohibited to conduct mining rescue operations on a temperature basis." : "Запрещается ведение горноспасательных работ по температурному признаку.";

            foreach (var rib in allRibs)
            {
                var ribTime = 0.0;
                // Guards against rib and result lists of different length; a missing result counts
                // as zero time.
                if (ribsTimeToExitAndOxygenFlow.Count > i)
                {
                    ribTime = ribsTimeToExitAndOxygenFlow[i].Item1;
                }

                var noTimeSum = GetMaxUnbreathableTimeByTemperature(RibAirTemperature(rib));

                if (noTimeSum.CompareTo(0) > 0)
                {
                    result += ribTime / noTimeSum;
                    totalTime += ribTime;
                }

                // A limit of -1 marks a forbidden temperature; the loop stops and the result is
                // flagged as total.
                if (noTimeSum.CompareTo(-1) == 0)
                {
                    isTotal = true;
                    info = stopString;
                    break;
                }

                i++;
            }

            // Assistance time is judged at the last end node's own air temperature.
            if (HasSelectedPath && SelectedPath.LastEndNode != null && _rescuerService.IsAssistanceToVictims)
            {
                var victimsTime = _rescuerService.AssistanceToVictimsTime;
                var victimsNoTimeSum = GetMaxUnbreathableTimeByTemperature(SelectedPath.LastEndNode.AirT());

                if (victimsNoTimeSum.CompareTo(0) > 0)
                {
                    result += victimsTime / victimsNoTimeSum;
                    totalTime += victimsTime;
                }

                if (victimsNoTimeSum.CompareTo(-1) == 0)
                {
                    isTotal = true;
                    info = stopString;
                }
            }

            if (result.CompareTo(1) > 0)
            {
                info = IoC.LanguageIsEnglish ? "Exceeding the residence time on a temperature basis." : "Превышение времени пребывания по температурному признаку.";
            }

            IoC.MessageMediator.Send(new ChangeExitTimeMessage(totalTime, result.CompareTo(0) > 0 ? totalTime / result : 0, Math.Round(result * 100, 2), info, ExitTimeTypes.ByTemperature, isTotal));
        }

        /// <summary>
        /// Rounds to whole degrees (Math.Round defaults to to-even, so 26.5 becomes 26) and looks
        /// up the limit. It returns -1 outside -20..40, 0 in the comfort band 0..26, fixed values
        /// for the four cold bands, and one value per degree from 27 to 40. For example, 29.6
        /// rounds to 30 and gives 90.
        /// </summary>
        private static double GetMaxUnbreathableTimeByTemperature(double temperature)
        {
            var temperatureRound = Math.Round(temperature, 0);

            if (temperatureRound.CompareTo(UnacceptableTemperatureAboveZero) > 0 || temperatureRound.CompareTo(UnacceptableTemperatureBelowZero) < 0)
            {
                return -1;
            }

            if (temperatureRound.CompareTo(MinComfortTemperature) >= 0 && temperatureRound.CompareTo(MaxComfortTemperature) < 0)
            {
                return 0;
            }

            if (temperatureRound.CompareTo(MinComfortTemperature) < 0 && temperatureRound.CompareTo(-5) >= 0)
            {
                return 200;
            }

            if (temperatureRound.CompareTo(-5) < 0 && temperatureRound.CompareTo(-10) >= 0)
            {
                return 150;
            }

            if (temperatureRound.CompareTo(-10) < 0 && temperatureRound.CompareTo(-15) >= 0)
            {
                return 130;
            }

            if (temperatureRound.CompareTo(-15) < 0 && temperatureRound.CompareTo(UnacceptableTemperatureBelowZero) >= 0)
            {
                return 100;
            }

            return temperatureRound switch
            {
                27 => 158,
                28 => 135,
                29 => 113,
                30 => 90,
                31 => 68,
                32 => 45,
                33 => 38,
                34 => 30,
                35 => 26,
                36 => 23,
                37 => 20,
                38 => 17,
                39 => 15,
                UnacceptableTemperatureAboveZero => 14,
                _ => 0
            };
        }

        /// <summary>
        /// Compares time in the respirator against 75 percent of the configured respirator
        /// duration. With a duration of 240 the limit is 180, and a total of 200 is reported as
        /// exceeding at 111.11 percent. A limit of zero or less reports no percentage.
        /// </summary>
        private void CalculateResidenceTimeByRespirator(IList<IRib> allRibs, IList<Tuple<double, double>> ribsTimeToExitAndOxygenFlow, IList<Tuple<double, double, double>> segmentsSpeedTimeOxygen )
        {
            var timeMovementOptions = TimeMovementOptions.Default;

            if (!timeMovementOptions.ConsiderRespiratorDuration)
            {
                return;
            }

            var totalTime = 0.0;
            var info = string.Empty;

            var threeMinutesInRibs = 0.75 * timeMovementOptions.RespiratorDurationTime;

            // With smoke, only the time spent inside smoke counts, taken from the per-segment
            // smoked times. Without smoke, the whole walking time plus assistance counts.
            if (HasSmoke)
            {
                info += IoC.Language.IsEnglish ? "In smoke zone" : "В зоне задымления";
                totalTime = RespiratorTimeBySmokedRibs(allRibs, ribsTimeToExitAndOxygenFlow, segmentsSpeedTimeOxygen);
            }
            else
            {
                totalTime = ribsTimeToExitAndOxygenFlow.Sum(ribInfo => ribInfo.Item1);

                if (HasSelectedPath && _rescuerService.IsAssistanceToVictims)
                {
                    totalTime += _rescuerService.AssistanceToVictimsTime;
                }
            }

            if (totalTime.CompareTo(threeMinutesInRibs) > 0)
            {
                if (!string.IsNullOrEmpty(info))
                {
                    info += "\n";
                }

                info += IoC.LanguageIsEnglish ? "Exceeding the residence time by the working volume of the respirator." : "Превышение времени пребывания по рабочему объему изолирующего дыхательного аппарата."; 
            }

            IoC.MessageMediator.Send(new ChangeExitTimeMessage(totalTime, threeMinutesInRibs, threeMinutesInRibs.CompareTo(0) <= 0 ? (double?) null : Math.Round(totalTime / threeMinutesInRibs * 100, 2), info, ExitTimeTypes.ByRespirator, false));
        }

        /// <summary>
        /// Accident elimination counts no time in smoke. Otherwise it sums the
        /// displayed-coefficient segment times, which SegmentValueWithSmoke has already cut to the
        /// smoked share. Assistance time is added only if the smoke reaches the node where victims
        /// are assisted.
        /// </summary>
        private double RespiratorTimeBySmokedRibs(IList<IRib> allRibs, IList<Tuple<double, double>> ribsTimeToExitAndOxygenFlow, IList<Tuple<double, double, double>> segmentsSpeedTimeOxygen)
        {
            var operation = TimeMovementOptions.Default.OperationType;

            var totalTime = 0.0;

            if (operation == RescuersOperationType.EliminationOfAnAccident)
            {
                return totalTime;
            }

            totalTime = segmentsSpeedTimeOxygen.Sum(ribInfo => ribInfo.Item2);

            if (!HasSelectedPath || !_rescuerService.IsAssistanceToVictims)
            {
                return totalTime;
            }

            return totalTime + SmokeAssistance(allRibs);
        }

        /// <summary>
        /// Same pattern as the respirator check, with total oxygen against 75 percent of the
        /// configured oxygen volume.
        /// </summary>
        private void CalculateOxygenFlow(IList<IRib> allRibs, IList<Tuple<double, double>> ribsTimeToExitAndOxygenFlow, IList<Tuple<double, double, double>> segmentsSpeedTimeOxygen)
        {
            var timeMovementOptions = TimeMovementOptions.Default;

            if (!timeMovementOptions.ConsiderOxygenFlow)
            {
                return;
            }

            var totalOxygenFlow = 0.0;
            var info = string.Empty;

            var threeMinutesOxygenFlow = 0.75 * timeMovementOptions.OxygenFlowVolume;

            if (HasSmoke)
            {
                info += IoC.Language.IsEnglish ? "In smoke zone" : "В зоне задымления";
                totalOxygenFlow = OxygenFlowVolumeBySmokedRibs(allRibs, ribsTimeToExitAndOxygenFlow);
            }
            else
            {
                totalOxygenFlow = ribsTimeToExitAndOxygenFlow.Sum(ribInfo => ribInfo.Item2);

                if (HasSelectedPath && _rescuerService.IsAssistanceToVictims)
                {
                    totalOxygenFlow += _rescuerService.AssistanceToVictimsVolume;
                }
            }

            if (totalOxygenFlow.CompareTo(threeMinutesOxygenFlow) > 0)
            {
                if (!string.IsNullOrEmpty(info))
                {
                    info += "\n";
                }

                info += IoC.LanguageIsEnglish ? "Exceeding the residence time by the oxygen flow volume." : "Превышение времени пребывания по объему кислорода.";
            }

            IoC.MessageMediator.Send(new ChangeExitTimeMessage(totalOxygenFlow, threeMinutesOxygenFlow, threeMinutesOxygenFlow.CompareTo(0) <= 0 ? (double?)null : Math.Round(totalOxygenFlow / threeMinutesOxygenFlow * 100, 2), info, ExitTimeTypes.ByOxygenFlow, false));
        }

        /// <summary>
        /// Accident elimination counts no oxygen. Otherwise it sums the per-rib oxygen totals and
        /// adds the assistance volume if the assistance node is in smoke.
        /// </summary>
        private double OxygenFlowVolumeBySmokedRibs(IList<IRib> allRibs, IList<Tuple<double, double>> ribsTimeToExitAndOxygenFlow)
        {
            var operation = TimeMovementOptions.Default.OperationType;

            var totalOxygenFlow = 0.0;

            if (operation == RescuersOperationType.EliminationOfAnAccident)
            {
                return totalOxygenFlow;
            }

            totalOxygenFlow = ribsTimeToExitAndOxygenFlow.Sum(ribInfo => ribInfo.Item2);

            if (!HasSelectedPath || !_rescuerService.IsAssistanceToVictims)
            {
                return totalOxygenFlow;
            }

            return totalOxygenFlow + SmokeAssistance(allRibs, true);
        }

        /// <summary>
        /// Chooses the rib next to the assistance node. Exploring uses the last rib and
        /// transportation the first. The combined operation uses index Count/2 - 1: because allRibs
        /// is the forward path followed by its reverse, a 3-rib path gives 6 entries, and index 2
        /// is the last forward rib. Accident elimination adds nothing.
        /// </summary>
        private double SmokeAssistance(IList<IRib> allRibs, bool isVolume = false)
        {
            var operation = TimeMovementOptions.Default.OperationType;

            return operation switch
            {
                RescuersOperationType.Exploring => SmokeAssistanceValue(allRibs.Last(), isVolume),
                RescuersOperationType.VictimTransportation => SmokeAssistanceValue(allRibs.First(), isVolume, true),
                RescuersOperationType.FromExploringToTransportation => SmokeAssistanceValue(allRibs.ElementAt((allRibs.Count / 2) - 1), isVolume),
                _ => 0
            };
        }

        /// <summary>
        /// Tests the given rib's smoke against the last end node, or against the first when isFirst
        /// is set, and returns the assistance time or volume only when the smoke reaches that node.
        /// </summary>
        private double SmokeAssistanceValue(IRib rib, bool isVolume = false, bool isFirst = false)
        {
            if (IsSmokedRibEndNode(rib, isFirst ? SelectedPath.FirstEndNode : SelectedPath.LastEndNode))
            {
                if (!isVolume)
                {
                    return _rescuerService.AssistanceToVictimsTime;
                }

                return _rescuerService.AssistanceToVictimsVolume;
            }

            return 0;
        }

        /// <summary>
        /// Whole-number text with to-even rounding and invariant culture, so 2.5 gives "2", 3.5
        /// gives "4", and no culture-specific separators appear.
        /// </summary>
        private static string GetStringRoundValue(double value)
        {
            var roundedValue = Math.Round(value, 0, MidpointRounding.ToEven);
            return roundedValue.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Enter finishes the measurement and opens the exit time form. Escape returns false
        /// without passing the key to the base class. Other keys go to the base handling.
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
        /// Undoes Start: turns off the impossible-movement mode and brings back the previous panel
        /// before removing the measuring panel. It turns end node display off only if it was off
        /// before, and brings back the not-passable mode only if it was on. It also detaches both
        /// event handlers.
        /// </summary>
        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            IoC.Scene.DisableDisplayMode(DisplayImpossibleMovementRibsMode.ModeId);

            var service = IoC.Shell?.PanelContainer;

            if (_previousPanelId.HasValue && service != null)
            {
                service.SetCurrentPanel(_previousPanelId.Value);
            }

            service?.RemovePanel(MeasureGroupExitTimePanel.Default.Id);

            if (!_displayRibEndNodes)
            {
                IoC.Scene.DisableDisplayMode(DisplayRibEndNodesModesId);
            }

            if (_displayNotPassableRibs)
            {
                IoC.Scene.EnableDisplayMode(DisplayNotPassableRibsMode.ModeId);
            }

            if (IoC.Shell != null)
            {
                IoC.Shell.OnShellEvent -= OnShellEvent;
            }
            
            SelectedPathChanged -= OnSelectedPathChanged;

            base.FinishOrCancel();
        }

        /// <summary>
        /// The form is shown before base.Finish, while the selected path is still available.
        /// </summary>
        public override void Finish()
        {
            ShowExitTimeForm();
            base.Finish();
        }

        /// <summary>
        /// Walks the path again for each leg and gathers the segment results for all three
        /// coefficients, plus the breathable entries. These go into a form that is shown as a
        /// dialog or only exported. transportationNumber is the index of the forward leg's last
        /// breathable segment entry, set when assistance is enabled and the operation is not
        /// transportation, and -1 otherwise. Because the forward leg comes first in the combined
        /// list, that index stays valid there.
        /// </summary>
        private void ShowExitTimeForm(bool onlyExport = false)
        {
            if (_rescuerService == null)
            {
                throw new ArgumentNullException(nameof(_rescuerService));
            }

            // With no ribs selected, the user is told and no form opens.
            if (SelectedPath.Ribs.Count <= 0)
            {
                IoC.MessageBox.ShowMessage(IoC.LanguageIsEnglish ? "Path not found." : "Не выбран путь.");
                return;
            }

            var ribs = new List<IRib>();
            var breathableSegmentsSpeedTimeOxygen = new List<Tuple<double, double, double>>(1024);

            var segmentsSpeedTimeOxygen = new List<Tuple<double, double, double>>[]
            {
                new List<Tuple<double, double, double>>(1024),
                new List<Tuple<double, double, double>>(1024),
                new List<Tuple<double, double, double>>(1024)
            };

            var regulationsService = _rescuerService;

            // The forward leg to the last end node always comes first; the reversed transportation
            // leg is appended only for the combined operation.
            var nodesData = new List<(IRibEndNode node, bool isTransportation)> { (SelectedPath.LastEndNode, false) };

            ribs.AddRange(SelectedPath.Ribs);

            if (IsExploringWithTransportation)
            {
                nodesData.Add((SelectedPath.FirstEndNode, true));
                ribs.AddRange(SelectedPath.Ribs.Reverse());
            }

            var transportationNumber = -1;

            foreach (var (node, isTransportation) in nodesData)
            {
                if (isTransportation)
                {
                    TimeToExitAsTransportation(node);
                }
                else
                {
                    TimeToExit(node);
                }

                breathableSegmentsSpeedTimeOxygen.AddRange(BreathableSegmentsSpeedTimeOxygen);

                segmentsSpeedTimeOxygen[0].AddRange(SegmentsSpeedTimeOxygen[0]);
                segmentsSpeedTimeOxygen[1].AddRange(SegmentsSpeedTimeOxygen[1]);
                segmentsSpeedTimeOxygen[2].AddRange(SegmentsSpeedTimeOxygen[2]);

                if (!isTransportation && regulationsService.IsAssistanceToVictims)
                {
                    transportationNumber = TimeMovementOptions.Default.OperationType != RescuersOperationType.VictimTransportation ? BreathableSegmentsSpeedTimeOxygen.Count - 1 : -1;
                }
            }

            var allSmokeCoefficients = new List<Tuple<double, int>>(AllSmokeCoefficients.Length);
            var orderedSmokeCoefficients = OrderedSmokeCoefficients();

            // Pairs each ordered coefficient with its index in AllSmokeCoefficients, or -1 when
            // the displayed coefficient is not one of the table values.
            allSmokeCoefficients.AddRange(orderedSmokeCoefficients.Select(coefficient => 
                Tuple.Create(coefficient, 
                    Array.FindIndex(AllSmokeCoefficients, c => c.CompareTo(coefficient) == 0))));
            
            var exitTimeForm = new MeasureExitTimeRescuersForm(ribs.ToArray(), segmentsSpeedTimeOxygen, 
                breathableSegmentsSpeedTimeOxygen, SelectedPath.FirstEndNode, allSmokeCoefficients, SmokeInRibs.ToArray(), (_rescuerService.IsAssistanceToVictims, AssistanceToVictimsTime(), AssistanceToVictimsVolume(), transportationNumber))
            {
                Owner = IoC.Shell.OwnerForDialogs
            };

            if (onlyExport)
            {
                exitTimeForm.Export();
            }
            else
            {
                exitTimeForm.ShowDialog();
            }
        }

        /// <summary>
        /// Puts the displayed coefficient first, followed by the first two table values that differ
        /// from it, in table order. A displayed 1.43 gives [1.43, 2, 1], and a displayed 1.2 gives
        /// [1.2, 2, 1.43]. The table has three values and at most one is removed, so elements 0 and
        /// 1 always exist.
        /// </summary>
        private static double[] OrderedSmokeCoefficients()
        {
            var mainSmokeCoefficient = _rescuerService.DisplaySmokeCoefficient();
            var applicableSmokeCoefficients = AllSmokeCoefficients.Where(smokeCoef => Math.Abs(smokeCoef - mainSmokeCoefficient) > double.Epsilon);
            var smokeCoefficients = applicableSmokeCoefficients as double[] ?? applicableSmokeCoefficients.ToArray();

            var man0 = smokeCoefficients.ElementAt(0);
            var man1 = smokeCoefficients.ElementAt(1);

            var allSmokeCoefficients = new[]
            {
                mainSmokeCoefficient,
                man0,
                man1
            };
            return allSmokeCoefficients;
        }

        #endregion

        /// <summary>
        /// Mean of the two end nodes' air temperatures, used both for the selection filter and for
        /// the temperature check.
        /// </summary>
        private static double RibAirTemperature(IRib rib)
        {
            var ribAirTemperature = (rib.FromNode.AirT() + rib.ToNode.AirT()) / 2;

            return ribAirTemperature;
        }

        private static bool IsExploringWithTransportation => TimeMovementOptions.Default.OperationType == RescuersOperationType.FromExploringToTransportation;

        /// <summary>
        /// A path counts as selected only when it exists and has at least one rib.
        /// </summary>
        private bool HasSelectedPath => SelectedPath != null && SelectedPath.Ribs.Any();

        private bool HasSmoke => SmokeInRibs.Any();

        /// <summary>
        /// Returns the configured assistance time for the exploring, transportation and combined
        /// operations, and 0 for accident elimination. This does not depend on smoke.
        /// </summary>
        private double AssistanceToVictimsTime()
        {
            var operationType = TimeMovementOptions.Default.OperationType;

            var isTransportation = operationType == RescuersOperationType.VictimTransportation;
            var isNotTransportation = operationType == RescuersOperationType.Exploring ||
                                      operationType == RescuersOperationType.FromExploringToTransportation;

            if (!isNotTransportation && !isTransportation)
            {
                return 0;
            }

            var resultTime = _rescuerService.AssistanceToVictimsTime;

            return resultTime;
        }

        /// <summary>
        /// Returns the configured assistance volume only when a path exists and the assistance node
        /// (last for exploring, first for transportation) is reached by smoke, or when no rib is
        /// smoked at all.
        /// </summary>
        private double AssistanceToVictimsVolume()
        {
            if (!HasSelectedPath)
            {
                return 0;
            }

            var operationType = TimeMovementOptions.Default.OperationType;

            var isTransportation = operationType == RescuersOperationType.VictimTransportation;
            var isNotTransportation = operationType == RescuersOperationType.Exploring ||
                                      operationType == RescuersOperationType.FromExploringToTransportation;

            var firstRib = SelectedPath.Ribs.FirstOrDefault();
            var lastRib = SelectedPath.Ribs.LastOrDefault();

            var isFirstWithSmoke = !HasSmoke || IsSmokedRibEndNode(firstRib, SelectedPath.FirstEndNode);
            var isLastWithSmoke = !HasSmoke || IsSmokedRibEndNode(lastRib, SelectedPath.LastEndNode);

            var completed = ((isLastWithSmoke && isNotTransportation) || (isFirstWithSmoke && isTransportation));

            if (!completed)
            {
                return 0;
            }

            var resultOxygenFlow = _rescuerService.AssistanceToVictimsVolume;

            return resultOxygenFlow;
        }

        /// <summary>
        /// An end node counts as smoked when the rib's smoke runs right up to it. That means a
        /// smoke end of 1 at ToNode, or a smoke start of 0 at FromNode. A null rib or a rib without
        /// smoke gives false.
        /// </summary>
        private bool IsSmokedRibEndNode(IRib rib, IRibEndNode endNode)
        {
            if (rib != null && rib.HasAccidentSmoke())
            {
                if ((rib.ToNode.Id == endNode.Id && rib.AccidentSmokeEnd().CompareTo(1) == 0) ||
                    (rib.FromNode.Id == endNode.Id && rib.AccidentSmokeStart().CompareTo(0) == 0))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Splits a value between the smoked and breathable parts of a segment, using positions as
        /// fractions of the rib length. Without smoke anywhere, the value is returned unchanged for
        /// both parts. For a 100-long rib with segments of 40 and 60 and smoke from 0.5 to 1.0, the
        /// second segment spans 0.4..1.0. Its smoked share is (1.0 - 0.5) / 0.6 = 0.833, so it
        /// returns 0.833 of the value, or 0.167 of it when isBreathable is set.
        /// </summary>
        private double SegmentValueWithSmoke(IRibSegment segment, double value, bool isBreathable = false)
        {
            IRib rib = segment.Rib ?? throw new ArgumentNullException(nameof(rib));

            if (!HasSmoke)
            {
                return value;
            }

            var ribLength = rib.RealLength();
            var start = rib.AccidentSmokeStart();
            var end = rib.AccidentSmokeEnd();

            // Fraction of the rib covered by the segments before this one, which is where this
            // segment starts.
            var leftEmptySpace = segment.Rib.Segments.Where(s => s.Index < segment.Index).Sum(s => s.RealLength() / ribLength);

            var realCutOff = leftEmptySpace + (segment.RealLength() / ribLength);

            // The segment lies fully outside the smoke, so the whole value is breathable.
            if (realCutOff.CompareTo(start) <= 0 || leftEmptySpace.CompareTo(end) >= 0)
            {
                if (!isBreathable)
                {
                    return 0;
                }

                return value;
            }

            // The segment lies fully inside the smoke, so the whole value is smoked.
            if ((leftEmptySpace.CompareTo(start) >= 0) && (realCutOff.CompareTo(end) <= 0))
            {
                if (!isBreathable)
                {
                    return value;
                }

                return 0;
            }

            var newSegmentStart = Math.Max(start, leftEmptySpace);
            var newSegmentLengthFactor = ((Math.Min(end, realCutOff) - newSegmentStart) / (realCutOff - leftEmptySpace));

            if (!isBreathable)
            {
                return newSegmentLengthFactor * value;
            }

            return (1 - newSegmentLengthFactor) * value;
        }

        protected override string GetPathValueByEndNode(IRibEndNode ribEndNode)
        {
            return GetEndNodeLabel(ribEndNode);
        }

        protected override bool ShowLabelByClick => true;

        protected override bool UpdateLabelsOnPathChange => true;

        protected override bool ShowFirstAndLastLabelsOnPathChange => true;

        /// <summary>
        /// A rib can join the path only if it is passable and also passes the selection filter.
        /// </summary>
        protected override Func<IRibEndNode, IRib, bool> PathFilter => (_, rib) => !rib.IsNotPassable() && SelectionFilter(rib);

        /// <summary>
        /// Ribs outside the temperature limits, and smoked ribs during accident elimination, can be
        /// neither selected nor routed through.
        /// </summary>
        protected override Func<IRib, bool> SelectionFilter => (rib) => !HasUnacceptableTemperature(rib) && !IsSmokeAndAccidentElimination(rib);

        /// <summary>
        /// Collects every reason a rib is refused, separated by a blank line, and returns null when
        /// there is none.
        /// </summary>
        protected override Func<IRib, string> RibNotification => (rib) =>
        {
            var result = new List<string>();

            if (HasUnacceptableTemperature(rib))
            {
                result.Add(IoC.LanguageIsEnglish ? "Invalid temperature \n(above 40°C or below -20°C)." : "Недопустимая температура \n(выше 40°C или ниже -20°C).");
            }

            if (IsSmokeAndAccidentElimination(rib))
            {
                result.Add(IoC.LanguageIsEnglish ? "It is prohibited to carry out work \non the elimination of accidents in smoke-filled ribs." : "Запрещается ведение работ по ликвидации \nаварии в задымленных выработках.");
            }

            if (NotPassableRibTemplate.RibIsNotPassable(rib))
            {
                result.Add(IoC.LanguageIsEnglish ? "Rib is not passable." : "Непроходная выработка.");
            }

            return !result.Any() ? null : string.Join("\n\n", result);
        };

        /// <summary>
        /// Compares the unrounded mean temperature, so a mean of 40.3 is refused here even though
        /// the residence table would round it to 40.
        /// </summary>
        public static bool HasUnacceptableTemperature(IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            return RibAirTemperature(rib).CompareTo(UnacceptableTemperatureAboveZero) > 0 ||
                   RibAirTemperature(rib).CompareTo(UnacceptableTemperatureBelowZero) < 0;
        }

        /// <summary>
        /// True only for a smoked rib while the shared operation type is accident elimination.
        /// </summary>
        public static bool IsSmokeAndAccidentElimination(IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            return rib.HasAccidentSmoke() && TimeMovementOptions.Default.OperationType == RescuersOperationType.EliminationOfAnAccident;
        }
    }
}
