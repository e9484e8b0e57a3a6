/*
 * Takes everything needed for an Excel report of the rescuers' exit route in the constructor, and
 * Export writes the report in one pass. The chart sheets are added first so they come before the
 * data sheets. Point tables are filled from each plotter's line graphs, and the columns used by
 * each line are recorded in that export's LineInfos. The per-segment route table follows, then the
 * workbook is saved, and only after that is each chart inserted into the saved file. The oxygen
 * sheets and chart are added only when the oxygen tab is visible, and the file is opened only on
 * success.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ClosedXML.Excel;
using Microsoft.Research.DynamicDataDisplay;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Exports the rescuers' exit-time chart (and the oxygen chart when its tab is shown) to Excel:
    /// chart sheets, the chart points, and the route by segments with speed, time in smoke and in
    /// breathable air, and oxygen used.
    /// </summary>
    internal sealed class MeasureExitTimeRescuersPlotter
    {
        /// <summary>
        /// Sheet names are chosen once per instance, from the UI language at construction time.
        /// </summary>
        private readonly string DataSheetName = IoC.LanguageIsEnglish ? "Data Table" : "Табличные данные";
        private readonly string OxygenDataSheetName = IoC.LanguageIsEnglish ? "Oxygen Data" : "Данные по кислороду";
        private readonly string DataSheetBySegments = IoC.LanguageIsEnglish ? "Data Segments" : "Табличные данные по сегментам";
        private readonly string OxygenChartSheetName = IoC.LanguageIsEnglish ? "Oxygen Chart" : "График кислорода";

        private readonly ExportToExcel _timeExport;
        private readonly ExportToExcel _oxygenExport;
        private readonly IRib[] _ribs;
        /// <summary>
        /// Only the first list of this array is read. Each tuple's Item1 is written as speed, Item2
        /// as time in smoke and Item3 as oxygen.
        /// </summary>
        private readonly List<Tuple<double, double, double>>[] _segmentsSpeedTimeOxygen;
        /// <summary>
        /// This list is read by the same index as the first smoke list, and only its Item2 is
        /// written, as time in breathable air.
        /// </summary>
        private readonly List<Tuple<double, double, double>> _breathableSegmentsSpeedTimeOxygen;
        /// <summary>
        /// This node may be null. The walk then never changes direction, and every rib's segments
        /// are taken in stored order.
        /// </summary>
        private readonly IRibEndNode _firstEndNode;
        /// <summary>
        /// Entries are looked up by rib Id. A rib with no entry yields a default tuple, so its
        /// smoke coefficient shows as 0.
        /// </summary>
        private readonly (Guid id, double smokeCoeffCO, double flowCoeffLaminar)[] _smokeInRibs;
        /// <summary>
        /// When assistance is true, one extra row with time and volume follows the segment rows.
        /// </summary>
        private readonly (bool assistance, double time, double volume, int index) _assistanceToVictims;
        private readonly bool _isOxygenTabVisible;

        /// <summary>
        /// This property is write-only and passes the same flag to both exports.
        /// </summary>
        public bool SmoothLines
        {
            set
            {
                _timeExport.SmoothLines = value;
                _oxygenExport.SmoothLines = value;
            }
        }

        /// <summary>
        /// Both plotters and the three route collections throw on null. smokeInRibs falls back to
        /// an empty array, and firstEndNode may be null.
        /// </summary>
        public MeasureExitTimeRescuersPlotter(Plotter timePlotter, Plotter oxygenPlotter, IRib[] ribs,
            List<Tuple<double, double, double>>[] segmentsSpeedTimeOxygen,
            List<Tuple<double, double, double>> breathableSegmentsSpeedTimeOxygen, IRibEndNode firstEndNode,
            (Guid id, double smokeCoeffCO, double flowCoeffLaminar)[] smokeInRibs, List<Tuple<double, int>> smokeCoefficients,
            (bool, double, double, int) assistanceToVictims, bool isOxygenTabVisible)
        {
            _ribs = ribs ?? throw new ArgumentNullException(nameof(ribs));
            _segmentsSpeedTimeOxygen = segmentsSpeedTimeOxygen ?? throw new ArgumentNullException(nameof(segmentsSpeedTimeOxygen));
            _breathableSegmentsSpeedTimeOxygen = breathableSegmentsSpeedTimeOxygen ?? throw new ArgumentNullException(nameof(breathableSegmentsSpeedTimeOxygen));
            _firstEndNode = firstEndNode;
            _smokeInRibs = smokeInRibs ?? new (Guid, double, double)[0];
            _assistanceToVictims = assistanceToVictims;
            _isOxygenTabVisible = isOxygenTabVisible;
            _timeExport = new ExportToExcel { DataSheetName = DataSheetName, Plotter = timePlotter ?? throw new ArgumentNullException(nameof(timePlotter)) };
            _oxygenExport = new ExportToExcel { DataSheetName = OxygenDataSheetName, Plotter = oxygenPlotter ?? throw new ArgumentNullException(nameof(oxygenPlotter)) };
        }

        /// <summary>
        /// Row 1 holds the line names, row 2 the axes, the points start at row 3.
        /// </summary>
        private static void CreateDataPointTable(IXLWorksheet worksheet, ExportToExcel export)
        {
            var lines = export.Plotter.Children.OfType<LineGraph>().ToList();
            // Each line takes two columns: line i uses columns 2i+1 and 2i+2, so the third line (i
            // = 2) fills E and F.
            for (var i = 0; i < lines.Count; i++)
            {
                var column = i * 2 + 1;
                // Row 1 names the line only in its X column. A line with no description leaves
                // that cell empty.
                worksheet.Cell(1, column).Value = lines[i].Description?.Brief;
                worksheet.Cell(2, column).Value = ExportToExcel.HorizontalAxisName(export.Plotter, false);
                worksheet.Cell(2, column + 1).Value = ExportToExcel.VerticalAxisName(export.Plotter, false);
                var points = lines[i].GetPoints().ToList();
                for (var row = 0; row < points.Count; row++)
                {
                    // Points fill downward from row 3, so lines with different point counts end on
                    // different rows.
                    worksheet.Cell(3 + row, column).Value = points[row].X;
                    worksheet.Cell(3 + row, column + 1).Value = points[row].Y;
                }
                // The line is added to the export's LineInfos together with its X and Y column
                // letters, for example "E" and "F".
                export.LineInfos.Add(new LineGraphInfo(lines[i])
                {
                    XColumnName = worksheet.Column(column).ColumnLetter(),
                    YColumnName = worksheet.Column(column + 1).ColumnLetter()
                });
            }
        }

        /// <summary>
        /// One row a segment along the route from the first end node: the smoke lists are taken
        /// in the order the form filled them (the first list for the time in smoke).
        /// </summary>
        private void CreateDataSegmentsTable(IXLWorksheet worksheet)
        {
            var headers = IoC.LanguageIsEnglish
                ? new[] { "Rib name", "Number", "Segment number", "Length, m", "Speed, m/min", "Smoke coefficient", "Smoke atmosphere, min", "Smoke-free atmosphere, min", "Oxygen, l" }
                : new[] { "Название выработки", "Номер", "Номер сегмента", "Длина, м", "Скорость, м/мин", "Коэффициент задымления", "Задымленная атмосфера, мин", "Незадымленная атмосфера, мин", "Кислород, л" };
            for (var i = 0; i < headers.Length; i++)
                worksheet.Cell(1, i + 1).Value = headers[i];

            // If there are no lists at all, an empty list is used, so no segment rows are written.
            var smokeList = _segmentsSpeedTimeOxygen.FirstOrDefault() ?? new List<Tuple<double, double, double>>();
            var row = 2;
            var index = 0;
            // node holds the end through which the route enters the current rib.
            var node = _firstEndNode;
            foreach (var rib in _ribs)
            {
                var smokeInRib = _smokeInRibs.FirstOrDefault(s => s.id == rib.Id);
                // Entering at ToNode means walking the rib backwards, so its segments are
                // reversed. Segments with Index 0, 1, 2 are then written as 3, 2, 1 in column 3.
                var segments = node == rib.ToNode ? rib.Segments.Reverse() : rib.Segments;
                foreach (var segment in segments)
                {
                    // A rib's rows stop once either list runs out, and every later rib stops at
                    // once too. With 5 smoke tuples and 4 breathable ones, only 4 rows are
                    // written.
                    if (index >= smokeList.Count || index >= _breathableSegmentsSpeedTimeOxygen.Count)
                        break;
                    worksheet.Cell(row, 1).Value = rib.Name;
                    worksheet.Cell(row, 2).Value = rib.Number;
                    // Segment numbers are shown 1-based.
                    worksheet.Cell(row, 3).Value = segment.Index + 1;
                    worksheet.Cell(row, 4).Value = segment.RealLength();
                    worksheet.Cell(row, 5).Value = smokeList[index].Item1;
                    worksheet.Cell(row, 6).Value = smokeInRib.smokeCoeffCO;
                    worksheet.Cell(row, 7).Value = smokeList[index].Item2;
                    worksheet.Cell(row, 8).Value = _breathableSegmentsSpeedTimeOxygen[index].Item2;
                    worksheet.Cell(row, 9).Value = smokeList[index].Item3;
                    row++;
                    index++;
                }
                // After each rib, node moves to that rib's other end, which is taken as the entry
                // point of the next rib in _ribs.
                if (node != null)
                    node = node == rib.ToNode ? rib.FromNode : rib.ToNode;
            }

            // The assistance row goes directly below the last segment row and fills only the name,
            // time-in-smoke and oxygen columns.
            if (_assistanceToVictims.assistance)
            {
                worksheet.Cell(row, 1).Value = IoC.LanguageIsEnglish ? "Assistance to victims" : "Оказание помощи пострадавшим";
                worksheet.Cell(row, 7).Value = _assistanceToVictims.time;
                worksheet.Cell(row, 9).Value = _assistanceToVictims.volume;
            }
        }

        public void Export(string fileName)
        {
            if (fileName == null)
                throw new ArgumentNullException(nameof(fileName));
            // The whole workbook build runs inside TryExecuteFileAction, and the file is opened
            // only when that call reports success.
            if (ErrorHandler.TryExecuteFileAction(() =>
            {
                var workbook = new XLWorkbook();
                // The chart sheets are added empty at this point so they come first among the
                // tabs. The charts are put in after saving.
                workbook.Worksheets.Add(_timeExport.ChartSheetName);
                if (_isOxygenTabVisible)
                    workbook.Worksheets.Add(OxygenChartSheetName);
                CreateDataPointTable(workbook.Worksheets.Add(DataSheetName), _timeExport);
                if (_isOxygenTabVisible)
                    CreateDataPointTable(workbook.Worksheets.Add(OxygenDataSheetName), _oxygenExport);
                CreateDataSegmentsTable(workbook.Worksheets.Add(DataSheetBySegments));
                // The workbook is saved before InsertChart runs, because chart insertion is given
                // the file name rather than this workbook object.
                workbook.SaveAs(fileName);

                _timeExport.InsertChart(fileName);
                if (_isOxygenTabVisible)
                    _oxygenExport.InsertChart(fileName, _oxygenExport.Plotter, _oxygenExport.LineInfos, OxygenChartSheetName);
            }))
            {
                // UseShellExecute opens the saved workbook with the application associated with
                // its file type.
                Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
            }
        }
    }
}
