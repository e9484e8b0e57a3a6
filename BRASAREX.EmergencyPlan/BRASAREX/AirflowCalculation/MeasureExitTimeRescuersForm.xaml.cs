/*
 * Builds a window that plots the cumulative travel time of a rescue team against distance along
 * its route. When oxygen flow is considered, it also plots the team's cumulative oxygen use, and
 * it can export these figures to Excel. The constructor stores the route ribs, the per-segment
 * time and oxygen lists and the victim-assistance settings, sets the title and axis labels, then
 * adds the curves. Every point builder walks the ribs in order from the start node, reversing a
 * rib's segments when the team enters it from its far end. Each reads the per-segment lists
 * through one running index, so list order must match that walk. Export passes the same stored
 * data to a separate plotter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using JetBrains.Annotations;

using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Win32;

using BRASAREX.EmergencyPlan;
using BRASAREX.WelmeRen.Common;



namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Форма с графиком времен движения группы горноспасателей
    /// </summary>
    internal partial class MeasureExitTimeRescuersForm
    {
        /// <summary>
        /// Узел, вынос из которого считается
        /// </summary>
        private readonly IRibEndNode _firstEndNode;

        /// <summary>
        /// Оборудования горноспасателей
        /// </summary>
        private IRib[] AllRibsRescuers { get; set; }

        /// <summary>
        /// Списки кортежей в которых хранятся: длина (в сегменте), время движения (в сегменте) и время, на которое расходуется кислород из баллонов (в сегменте)
        /// Отдельный список для каждого типа загазованности:
        /// [0] — не загазованная выработка
        /// [1] — пожар
        /// [2] — пожар и его последствия
        /// </summary>
        private List<Tuple<double, double, double>>[] SegmentsSpeedTimeOxygen { get; }

        /// <summary>
        /// Список кортежей в котором хранятся: длина (в сегменте) и время, которое тратят группа
        /// на дыхание в среде для дыхания (в сегменте)
        /// </summary>
        private List<Tuple<double, double, double>> BreathableSegmentsSpeedTimeOxygen { get; }

        /// <summary>
        /// Выработки, где имеется задымляемость
        /// и обозначение задымляемости
        /// [0] - объёмная концентрация СО в долях единицы
        /// [1] - Коэффициент ламинарности потока дыма: 1 - Ламинарный поток, 0 - Турбулентный
        /// </summary>
        private readonly (Guid id, double smokeCoeffCO, double flowCoeffLaminar)[] SmokeInRibs;

        /// <summary>
        /// Коэффициенты связывающие темп тушения и выброса дыма из очага пожара
        /// Первое значение Item1 — выброс дыма из очага пожара
        /// Второе значение Item2 — темп тушения
        /// </summary>
        private List<Tuple<double, int>> SmokeCoefficients { get; }

        /// <summary>
        /// Требуется ли оказание помощи пострадавшим
        /// </summary>
        private readonly bool _assistanceToVictims;

        /// <summary>
        /// Временные затраты на оказание помощи пострадавшим
        /// </summary>
        private readonly double _assistanceToVictimsTime;

        /// <summary>
        /// Затраты кислорода на оказание помощи пострадавшим
        /// </summary>
        private readonly double _assistanceToVictimsVolume;

        /// <summary>
        /// Индекс забоя, в котором оказывается помощь пострадателям
        /// </summary>
        private readonly int _assistanceToVictimsIndex;

        /// <summary>
        /// Null-checks all list inputs, stores them, then runs setup in a fixed order.
        /// InitializeComponent comes first because the title, tab and chart steps use the controls
        /// it creates, and the curves come last, after the axis labels. The oxygen axis labels are
        /// set only when the oxygen-flow option is on. The assistance tuple is unpacked into four
        /// fields: its index is -1 for help given before the first segment, otherwise the segment
        /// index after which help is given.
        /// </summary>
        public MeasureExitTimeRescuersForm([ItemNotNull] IRib[] allRibsRescuers,
            [ItemNotNull] List<Tuple<double, double, double>>[] segmentsSpeedTimeOxygen, 
            [ItemNotNull] List<Tuple<double, double, double>> breathableSegmentsSpeedTimeOxygen,
            IRibEndNode firstEndNode,
            List<Tuple<double, int>> smokeCoefficients,
            (Guid id, double smokeCoeffCO, double flowCoeffLaminar)[] smokeInRibs, 
            (bool assistanceToVictims, double assistanceToVictimsTime, double assistanceToVictimsVolume, int assistanceToVictimsIndex) assistanceToVictimsData)
        {
            if (allRibsRescuers == null)
                throw new ArgumentNullException(nameof(allRibsRescuers));
            if (segmentsSpeedTimeOxygen == null)
                throw new ArgumentNullException(nameof(segmentsSpeedTimeOxygen));
            if (breathableSegmentsSpeedTimeOxygen == null)
                throw new ArgumentNullException(nameof(breathableSegmentsSpeedTimeOxygen));
            if (smokeCoefficients == null)
                throw new ArgumentNullException(nameof(smokeCoefficients));
            if (smokeInRibs == null)
                throw new ArgumentNullException(nameof(smokeInRibs));

            // The arrays and lists are stored as given, not copied, so later changes the caller
            // makes to them also reach Export.
            AllRibsRescuers = allRibsRescuers;
            SegmentsSpeedTimeOxygen = segmentsSpeedTimeOxygen;
            BreathableSegmentsSpeedTimeOxygen = breathableSegmentsSpeedTimeOxygen;
            SmokeCoefficients = smokeCoefficients;
            SmokeInRibs = smokeInRibs;
            (_assistanceToVictims, _assistanceToVictimsTime, _assistanceToVictimsVolume, _assistanceToVictimsIndex)
                = assistanceToVictimsData;

            // The start node fixes which end of the first rib the walk begins from.
            _firstEndNode = firstEndNode;

            //Инициализация графика
            InitializeComponent();
            // An unrecognized operation type throws here, so the window is never finished for it.
            InitializeTitleOperationTypeChart();
            InitializeMeasureExitTimeRescuersChart();
            if (TimeMovementOptions.Default.ConsiderOxygenFlow)
                InitializeMeasureExitTimeRescuersOxygenChart();

            //Отображение графика
            DisplayMeasureExitTimeRescuersChart();
        }

        /// <summary>
        /// Изменение типа операции по спасению в названии
        /// </summary>
        private void InitializeTitleOperationTypeChart()
        {
            var option = TimeMovementOptions.Default;
            var operationType = string.Empty;
            // Picks the title suffix for the operation type in the language chosen by IoC;
            // accident elimination also hides the oxygen tab.
            switch (option.OperationType)
            {
                case RescuersOperationType.Exploring:
                    operationType = IoC.LanguageIsEnglish ? " -  Exploring" : " -  Разведка";
                    break;
                case RescuersOperationType.VictimTransportation:
                    operationType = IoC.LanguageIsEnglish ? " -  Victim transportation" : " - Транспортировка пострадавшего";
                    break;
                case RescuersOperationType.FromExploringToTransportation:
                    operationType = IoC.LanguageIsEnglish ? " -  From exploring to transportation" : " - Разведка туда, транспортировка обратно";
                    break;
                case RescuersOperationType.EliminationOfAnAccident:
                    operationType = IoC.LanguageIsEnglish ? " - Elimination Of AnAccident" : " - Ликвидация аварии";
                    OxygenTab.Visibility = Visibility.Collapsed;
                    break;
                default:
                    throw new Exception("НЕ удалось распознать Тип операции по спасению для группы горноспасателей");
            }
            // Switching off oxygen flow hides the oxygen tab for every operation type, whatever
            // the switch above did.
            if (!option.ConsiderOxygenFlow)
                OxygenTab.Visibility = Visibility.Collapsed;
            // The suffix is appended, so the title set by InitializeComponent stays as its prefix.
            Title += operationType;
        }

        /// <summary>
        /// Инициализация и настройка графика
        /// </summary>
        private void InitializeMeasureExitTimeRescuersChart()
        {
            //Задание отображения названий осей координат
            var xlabel = IoC.LanguageIsEnglish ? "Length, {0}" : "Длина, {0}";
            // First() throws if the chart holds no horizontal axis title. The label shows the
            // current length unit, the same unit the point builders convert segment lengths into.
            CpMeasureExitTimeRescuersChart.Children.OfType<HorizontalAxisTitle>().First().Content =
                new TextBlock { Text = string.Format(xlabel, IoC.UnitStr(RibLengthQuantity.IdValue)), FontSize = 10 };
            var ylabel = IoC.LanguageIsEnglish ? "Time, {0}" : "Время, {0}";
            // The vertical unit text is fixed to minutes in either language, not taken from IoC.
            CpMeasureExitTimeRescuersChart.Children.OfType<VerticalAxisTitle>().First().Content =
                new TextBlock { Text = string.Format(ylabel, IoC.LanguageIsEnglish ? " min" : " мин"), FontSize = 10 };
        }

        /// <summary>
        /// Инициализация и настройка графика затрат кислорода
        /// </summary>
        private void InitializeMeasureExitTimeRescuersOxygenChart()
        {
            //Задание отображения названий осей координат
            var xlabel = IoC.LanguageIsEnglish ? "Length, {0}" : "Длина, {0}";
            // Same layout as the time chart, with litres on the vertical axis; it runs only when
            // oxygen flow is considered.
            CpMeasureExitTimeRescuersChartOxygen.Children.OfType<HorizontalAxisTitle>().First().Content =
                new TextBlock { Text = string.Format(xlabel, IoC.UnitStr(RibLengthQuantity.IdValue)), FontSize = 10 };
            var ylabel = IoC.LanguageIsEnglish ? "Oxygen, {0}" : "Кислород, {0}";
            CpMeasureExitTimeRescuersChartOxygen.Children.OfType<VerticalAxisTitle>().First().Content =
                new TextBlock { Text = string.Format(ylabel, IoC.LanguageIsEnglish ? " lit" : " л"), FontSize = 10 };
        }

        /// <summary>
        /// Получение точек графика времени движения группы горноспасателей и затрат кислорода
        /// </summary>
        /// <param name="isOxygenChart">Является ли график графиком затрат кислорода</param>
        private IList<Point> MeasureExitTimeRescuersPoints(bool isOxygenChart)
        {
            // Every curve starts at the origin, with both zeros passed through
            // IoC.UnitDisplayValue; an empty route returns just this point.
            var points = new List<Point> { new Point(IoC.UnitDisplayValue(RibLengthQuantity.IdValue,0).Value, IoC.UnitDisplayValue(AirPressureQuantity.IdValue,0).Value) };
            var ribs = AllRibsRescuers;
            if (ribs.Length == 0) return points;
            var firstEndNode = _firstEndNode;
            // length is a running total in display length units; time and oxygen are running
            // totals of the per-segment list values.
            var length = 0d;
            var time = 0d;
            var oxygen = 0d;
            int index = 0;
            // Index -1 means help is given before the first segment, so its cost becomes a
            // vertical step at length zero; for example, 5 min of help gives points (0,0) and
            // (0,5).
            if (_assistanceToVictims && _assistanceToVictimsIndex == -1)
            {
                if (isOxygenChart)
                {
                    oxygen += _assistanceToVictimsVolume;
                    points.Add(new Point(length, oxygen));
                }
                else
                {
                    time += _assistanceToVictimsTime;
                    points.Add(new Point(length, time));
                }
            }
            foreach (var rib in ribs)
            {
                // Keeps segments in stored order when the walk node is the rib's FromNode and
                // reverses them otherwise, so length grows along the team's path. Example: for
                // ribs 1→2 then 3→2 starting at node 1, the first is read forward and the walk
                // moves to node 2. The second is then reversed because its FromNode is 3.
                var segments = firstEndNode.Id == rib.FromNode.Id ? rib.Segments : rib.Segments.Reverse().ToList();
                foreach (var segment in segments)
                {
                    // Length is added before the bound check, but a segment past the end of the
                    // list adds no point, so the curve ends at the last listed segment.
                    length += IoC.UnitDisplayValue(RibLengthQuantity.IdValue, segment.RealLength()).Value;
                    // break leaves only the inner loop. Because index stops growing, every later
                    // rib also stops at its first segment, while the walk node still advances.
                    if (SegmentsSpeedTimeOxygen[0].Count <= index) break;
                    if (isOxygenChart)
                    {
                        // List [0], the non-gassed case, gives the oxygen per segment in Item3;
                        // the running sum makes a rising curve.
                        oxygen += SegmentsSpeedTimeOxygen[0].ElementAt(index).Item3;
                        points.Add(new Point(length, oxygen));
                        // Help after segment index k adds a second point at the same length, which
                        // draws a vertical jump in the curve.
                        if (_assistanceToVictims && index == _assistanceToVictimsIndex)
                        {
                            oxygen += _assistanceToVictimsVolume;
                            points.Add(new Point(length, oxygen));
                        }
                    }
                    else
                    {
                        var segmentTime = SegmentsSpeedTimeOxygen[0].ElementAt(index).Item2;
                        // The breathable list is read with the same index as list [0], so it is
                        // expected to hold at least as many items.
                        var breathableSegmentTime = BreathableSegmentsSpeedTimeOxygen.ElementAt(index).Item2;
                        // When any rib is smoky, time spent in the breathable environment is added
                        // to each segment's time. Example: a segment time of 3 and a breathable
                        // time of 2 add 5 with smoke and 3 without.
                        time += HasSmoke ? breathableSegmentTime + segmentTime : segmentTime;
                        points.Add(new Point(length, time));
                        if (_assistanceToVictims && index == _assistanceToVictimsIndex)
                        {
                            time += _assistanceToVictimsTime;
                            points.Add(new Point(length, time));
                        }
                    }
                    index++;
                }
                // Moves the walk node to the rib's other end, which requires each rib to share a
                // node with the one before it.
                firstEndNode = rib.FromNode.Id == firstEndNode.Id ? rib.ToNode : rib.FromNode;
            }
            return points;
        }

        /// <summary>
        /// Получение точек графика времени пребывания непосредственно в среде для дыхания
        /// </summary>
        private IList<Point> MeasureExitTimeRescuersBreathablePoints()
        {
            // Same walk as MeasureExitTimeRescuersPoints, but it plots only the
            // breathable-environment time from Item2 of the breathable list, and its start point
            // uses a plain zero time.
            var points = new List<Point> { new Point(IoC.UnitDisplayValue(RibLengthQuantity.IdValue, 0).Value, 0) };
            var ribs = AllRibsRescuers;
            if (ribs.Length == 0) return points;
            var firstEndNode = _firstEndNode;
            var length = 0d;
            var time = 0d;
            int index = 0;
            if (_assistanceToVictims && _assistanceToVictimsIndex == -1)
            {
                time += _assistanceToVictimsTime;
                points.Add(new Point(length, time));
            }
            foreach (var rib in ribs)
            {
                var segments = firstEndNode.Id == rib.FromNode.Id ? rib.Segments : rib.Segments.Reverse().ToList();
                foreach (var segment in segments)
                {
                    length += IoC.UnitDisplayValue(RibLengthQuantity.IdValue, segment.RealLength()).Value;
                    // The bound check uses the breathable list's own count, since this curve reads
                    // no other list.
                    if (BreathableSegmentsSpeedTimeOxygen.Count <= index) break;
                    time += BreathableSegmentsSpeedTimeOxygen.ElementAt(index).Item2;
                    points.Add(new Point(length, time));
                    // Assistance time is added here as well, so this curve has the same steps as
                    // the main time curve.
                    if (_assistanceToVictims && index == _assistanceToVictimsIndex)
                    {
                        time += _assistanceToVictimsTime;
                        points.Add(new Point(length, time));
                    }
                    index++;
                }
                firstEndNode = rib.FromNode.Id == firstEndNode.Id ? rib.ToNode : rib.FromNode;
            }
            return points;
        }

        /// <summary>
        /// Получение точек графика времени движения группы горноспасателей и затрат кислорода для выработок, где есть задымление,
        /// но нашёлся коэфициент Ламинарности потока дыма для САРЗ
        /// </summary>
        /// <param name="isOxygenChart">Является ли график графиком затрат кислорода</param>
        /// <param name="isFirstChart">Является ли график графиком для не загазованной выработки и выработки, где есть задымление.</param>
        private IList<Point> MeasureExitTimeRescuersOthersSmokeCoeffPoints(bool isOxygenChart, bool isFirstChart)
        {
            // Variant of MeasureExitTimeRescuersPoints that reads list [1] when isFirstChart is
            // true and list [2] otherwise, instead of list [0].
            var points = new List<Point> { new Point(IoC.UnitDisplayValue(RibLengthQuantity.IdValue, 0).Value, IoC.UnitDisplayValue(AirPressureQuantity.IdValue, 0).Value) };
            var ribs = AllRibsRescuers;
            if (ribs.Length == 0) return points;
            var firstEndNode = _firstEndNode;
            var length = 0d;
            var time = 0d;
            var oxygen = 0d;
            int index = 0;
            if (_assistanceToVictims && _assistanceToVictimsIndex == -1)
            {
                if (isOxygenChart)
                {
                    oxygen += _assistanceToVictimsVolume;
                    points.Add(new Point(length, oxygen));
                }
                else
                {
                    time += _assistanceToVictimsTime;
                    points.Add(new Point(length, time));
                }
            }
            foreach (var rib in ribs)
            {
                var segments = firstEndNode.Id == rib.FromNode.Id ? rib.Segments : rib.Segments.Reverse().ToList();
                foreach (var segment in segments)
                {
                    length += IoC.UnitDisplayValue(RibLengthQuantity.IdValue, segment.RealLength()).Value;
                    // Only the list being plotted limits the walk, so the curves for lists [1] and
                    // [2] can end at different lengths.
                    if (isFirstChart && SegmentsSpeedTimeOxygen[1].Count <= index) break;
                    if (!isFirstChart && SegmentsSpeedTimeOxygen[2].Count <= index) break;
                    if (isOxygenChart)
                    {
                        if (isFirstChart)
                        {
                            // Oxygen per segment comes from Item3 of the chosen list and is summed
                            // the same way as in the main oxygen curve.
                            oxygen += SegmentsSpeedTimeOxygen[1].ElementAt(index).Item3;
                            points.Add(new Point(length, oxygen)); 
                        }
                        else
                        {
                            oxygen += SegmentsSpeedTimeOxygen[2].ElementAt(index).Item3;
                            points.Add(new Point(length, oxygen));
                        }
                        if (_assistanceToVictims && index == _assistanceToVictimsIndex)
                        {
                            oxygen += _assistanceToVictimsVolume;
                            points.Add(new Point(length, oxygen));
                        }
                    }
                    else
                    {
                        // Breathable time is read before the branch with the same index, and it is
                        // added only when some rib is smoky, as in the main time curve.
                        var breathableSegmentTime = BreathableSegmentsSpeedTimeOxygen.ElementAt(index).Item2;
                        if (isFirstChart)
                        {
                            var segmentTime = SegmentsSpeedTimeOxygen[1].ElementAt(index).Item2;
                            time += HasSmoke ? breathableSegmentTime + segmentTime : segmentTime;
                            points.Add(new Point(length, time));
                        }
                        else
                        {
                            var segmentTime = SegmentsSpeedTimeOxygen[2].ElementAt(index).Item2;
                            time += HasSmoke ? breathableSegmentTime + segmentTime : segmentTime;
                            points.Add(new Point(length, time));
                        }
                        // An assistance step after segment k is drawn the same way for either
                        // list, as two points at one length.
                        if (_assistanceToVictims && index == _assistanceToVictimsIndex)
                        {
                            time += _assistanceToVictimsTime;
                            points.Add(new Point(length, time));
                        }
                    }
                    index++;
                }
                // The walk node advances as in the other builders, keeping the segment order
                // matched to the list index.
                firstEndNode = rib.FromNode.Id == firstEndNode.Id ? rib.ToNode : rib.FromNode;
            }
            return points;
        }

        /// <summary>
        /// Отображение на графике графика времени движения группы горноспасателей
        /// </summary>
        private void DisplayMeasureExitTimeRescuersChart()
        {
            // Line graphs already in the chart are captured before new ones are added, so they can
            // be removed at the end.
            var graphs = CpMeasureExitTimeRescuersChart.Children.OfType<LineGraph>().ToList();
            var graphMeasureExitTimeRescuersColor = Color.FromRgb(255, 0, 0);
            var graphMeasureExitTimeRescuersBreathableColor = Color.FromRgb(75, 125, 175);
            var graphMeasureExitTimeRescuersOthersSmokeCoeffColor = Color.FromRgb(153, 153, 138);
            var graphMeasureExitTimeRescuersDescriptor = IoC.LanguageIsEnglish ? "Time chart of mine rescuers movement" : "График времени движения горноспасателей";
            // Time chart: a red curve from list [0], then two grey curves from lists [1] and [2],
            // all with the same legend text.
            CpMeasureExitTimeRescuersChart.AddLineGraph(new RawDataSource(MeasureExitTimeRescuersPoints(false)),
                graphMeasureExitTimeRescuersColor, 2, graphMeasureExitTimeRescuersDescriptor);
            CpMeasureExitTimeRescuersChart.AddLineGraph(
                new RawDataSource(MeasureExitTimeRescuersOthersSmokeCoeffPoints(false, true)),
                graphMeasureExitTimeRescuersOthersSmokeCoeffColor, 2,
                graphMeasureExitTimeRescuersDescriptor);
            CpMeasureExitTimeRescuersChart.AddLineGraph(
                new RawDataSource(MeasureExitTimeRescuersOthersSmokeCoeffPoints(false, false)),
                graphMeasureExitTimeRescuersOthersSmokeCoeffColor, 2,
                graphMeasureExitTimeRescuersDescriptor);
            // The separate blue breathable-time curve appears only when no rib is smoky; with
            // smoke, that time is already part of each other curve.
            if (!SmokeInRibs.Any())
                CpMeasureExitTimeRescuersChart.AddLineGraph(new RawDataSource(MeasureExitTimeRescuersBreathablePoints()),
                graphMeasureExitTimeRescuersBreathableColor, 2, graphMeasureExitTimeRescuersDescriptor);
            // The oxygen curves are always added, even when the oxygen tab is hidden and its axis
            // labels were not set.
            CpMeasureExitTimeRescuersChartOxygen.AddLineGraph(new RawDataSource(MeasureExitTimeRescuersPoints(true)),
                graphMeasureExitTimeRescuersColor, 2, graphMeasureExitTimeRescuersDescriptor);
            CpMeasureExitTimeRescuersChartOxygen.AddLineGraph(new RawDataSource(MeasureExitTimeRescuersOthersSmokeCoeffPoints(true, true)),
                graphMeasureExitTimeRescuersOthersSmokeCoeffColor, 2, graphMeasureExitTimeRescuersDescriptor);
            CpMeasureExitTimeRescuersChartOxygen.AddLineGraph(
                new RawDataSource(MeasureExitTimeRescuersOthersSmokeCoeffPoints(true, false)),
                graphMeasureExitTimeRescuersOthersSmokeCoeffColor, 2,
                graphMeasureExitTimeRescuersDescriptor);
            // Only graphs captured at the start are removed; the new curves and everything on the
            // oxygen chart stay.
            foreach (var graph in graphs) CpMeasureExitTimeRescuersChart.Children.Remove(graph);
        }

        /// <summary>
        /// Выгрузка данных с графика в Excel
        /// </summary>
        public void Export()
        {
            // The filter string alternates display name and pattern, offering .xlsx files before
            // all files.
            var excelFilter = IoC.LanguageIsEnglish
                ? "Excel files|*.xlsx|All files|*.*"
                : "Файлы Excel|*.xlsx|Все файлы|*.*";
            var saveFileDialog = new SaveFileDialog { Filter = excelFilter, FilterIndex = 0 };
            // ShowDialog returns a nullable bool, so anything but true, such as a cancel, ends the
            // export before any writing.
            if (saveFileDialog.ShowDialog() != true) return;
            // The oxygen chart is exported only while its tab is shown.
            var isOxygenTabVisible = OxygenTab.Visibility != Visibility.Collapsed;
            // The plotter gets the same charts and data the window was built from, plus the tab
            // flag, then writes to the chosen path with SmoothLines off.
            new MeasureExitTimeRescuersPlotter(CpMeasureExitTimeRescuersChart,
                    CpMeasureExitTimeRescuersChartOxygen, AllRibsRescuers, SegmentsSpeedTimeOxygen,
                    BreathableSegmentsSpeedTimeOxygen, _firstEndNode, SmokeInRibs, SmokeCoefficients, 
                    (_assistanceToVictims, _assistanceToVictimsTime, _assistanceToVictimsVolume, _assistanceToVictimsIndex),
                    isOxygenTabVisible)
                {SmoothLines = false}
                .Export(saveFileDialog.FileName);
        }

        /// <summary>
        /// Routed-event handler that only forwards to Export, so an event and a direct call produce
        /// the same file.
        /// </summary>
        private void ExportToExcel(object sender, RoutedEventArgs e)
        {
            Export();
        }

        #region Свойства

        /// <summary>
        /// Наличие задымленных выработок
        /// </summary>
        private bool HasSmoke => SmokeInRibs.Any();

        #endregion
    }
}
