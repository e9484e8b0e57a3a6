/*
 * Builds an Excel workbook of a miner's travel times along a route of ribs, then opens it. Export
 * drives the flow. ExportDataTable adds an empty chart sheet, fills a per-branch sheet with
 * running path length and times plus each plotter line's points, fills a per-segment sheet, and
 * saves the file. The shared ExportToExcel helper then inserts the chart into the saved file,
 * using the LineInfos collected while the points were written. Both the segment rows and the
 * branch totals read SegmentsSpeedTimeData in one flat order, rib by rib and segment by segment,
 * so that list has to line up with the segments of AllRibs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ClosedXML.Excel;
using System.Diagnostics;
using System.Windows.Shapes;
using BRASAREX.WelmeRen.Common;
using Path = System.IO.Path;
using Math = System.Math;

namespace Microsoft.Research.DynamicDataDisplay
{
	public sealed class ExportMeasureExitTimePlotter
	{
		private readonly string DataSheetName = IoC.LanguageIsEnglish ? "Data Table" : "Табличные данные";
		private readonly string DataSheetBySegments = IoC.LanguageIsEnglish ? "Data Segments" : "Табличные данные по сегментам";
		private const int StartRowXyChartId = 4;

		private readonly ExportToExcel _exportToExcel;
		private string TimeFormat { get; }
		private string LengthFormat { get; }
		private string AngleFormat { get; }
		private string SpeedFormat { get; }

		private IRib[] AllRibs { get; set; }
		/// <summary>
		/// Static, so each constructor call replaces the list that every instance reads. Going by
		/// the columns they are written to, each tuple holds speed (Item1), smoke-atmosphere time
		/// (Item2) and smoke-free time (Item3).
		/// </summary>
		private static List<Tuple<double, double, double>> SegmentsSpeedTimeData { get; set; }
		private double[] RibsTimeToExit { get; }

		public bool SmoothLines
		{
			set => _exportToExcel.SmoothLines = value;
		}

		public ExportMeasureExitTimePlotter(Plotter plotter, IRib[] allRibs,
			List<Tuple<double, double, double>> segmentsSpeedTimeData, double[] ribsTimeToExit)
		{
			// A null ribs array, times array, data list or plotter throws before the helper is
			// built.
			AllRibs = allRibs ?? throw new ArgumentException(nameof(allRibs));
			RibsTimeToExit = ribsTimeToExit ?? throw new ArgumentNullException(nameof(ribsTimeToExit));
			SegmentsSpeedTimeData = segmentsSpeedTimeData ?? throw new ArgumentNullException(nameof(segmentsSpeedTimeData));

			// These are Excel number format strings, with the unit quoted and the space escaped so
			// both show literally next to the value.
			TimeFormat = IoC.LanguageIsEnglish ? @"0.0\ ""min"";[=0]0\ ""min""" : @"0.0\ ""мин"";[=0]0\ ""мин""";
			LengthFormat = IoC.LanguageIsEnglish ? @"0\ ""m"";[=0]0\ ""m""" : @"0\ ""м"";[=0]0\ ""м""";
			AngleFormat = @"0\ ""°""";
			SpeedFormat = IoC.LanguageIsEnglish ? @"0\ ""m/min""" : @"0\ ""м/мин""";

			// The helper gets the same sheet name that ExportDataTable gives the point sheet.
			_exportToExcel = new ExportToExcel { DataSheetName = DataSheetName, Plotter = plotter ?? throw new ArgumentNullException(nameof(plotter)) };
		}

		/// <summary>
		/// Writes header text in the current language and sets the width of the whole column, so a
		/// later SetCell on the same column overrides the earlier width. The cell is returned for
		/// further styling.
		/// </summary>
		private IXLCell SetCell(int row, int column, string englishMessage, string russianMessage, IXLWorksheet worksheet, int width)
		{
			var cell = worksheet.Cell(row, column);
			cell.Value = IoC.LanguageIsEnglish ? englishMessage : russianMessage;
			cell.WorksheetColumn().Width = width;
			cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
			cell.Style.Alignment.WrapText = true;
			return cell;
		}

		/// <summary>
		/// Writes the per-segment sheet: one row per segment from row 4, then a totals row of SUM
		/// formulas right after. Example: ribs with 3 and 2 segments fill rows 4–8 and put the
		/// totals in row 9.
		/// </summary>
		private void CreateDataSegmentsTable(IXLWorksheet worksheet)
		{
			#region Задание параметров таблицы

			// Формирование таблицы с временем движения по сегментам
			var capture = worksheet.Cell(1, 1);
			capture.Value = IoC.LanguageIsEnglish ? "Time chart of miner movement" : "График времени движения горнорабочего";
			worksheet.Range(1, 1, 1, 9).Merge();
			capture.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;

			// Шапка таблицы
			worksheet.Range(2, 7, 2, 9).Merge();
			var travelTime = worksheet.Cell(2, 7);
			travelTime.Value = IoC.LanguageIsEnglish ? "Travel tTime" : "Время в пути";
			travelTime.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;

			// Columns 1–6 span both header rows 2 and 3, while row 2 of columns 7–9 holds a shared
			// title above the three time columns.
			worksheet.Range(2, 1, 3, 1).Merge();
			worksheet.Range(2, 2, 3, 2).Merge();
			worksheet.Range(2, 3, 3, 3).Merge();
			worksheet.Range(2, 4, 3, 4).Merge();
			worksheet.Range(2, 5, 3, 5).Merge();
			worksheet.Range(2, 6, 3, 6).Merge();

			#region Установка ячеек

			SetCell(2, 1, "Rib name", "Название выработки", worksheet, 30);
			SetCell(2, 2, "Number", "Номер", worksheet, 7);
			SetCell(2, 3, "Segment number", "Номер сегмента", worksheet, 9);
			SetCell(2, 4, "Length, m", "Длина, м", worksheet, 9);
			SetCell(2, 5, "Angle, °", "Угол, °", worksheet, 6);
			SetCell(2, 6, "Speed, m/min", "Скорость, м/мин", worksheet, 9);
			SetCell(3, 7, "Smoke-free atmosphere", "Незадымленная атмосфера, мин", worksheet, 15);
			SetCell(3, 8, "Smoke atmosphere", "Задымленная атмосфера, мин", worksheet, 15);
			SetCell(3, 9, "Common time", "Общее, мин", worksheet, 13);

			#endregion

			#region Заполнение таблицы

			// counter is the sheet row, and itemNumber is the flat index into
			// SegmentsSpeedTimeData, which advances once per written segment across all ribs.
			var counter = 4;
			var itemNumber = 0;
			foreach (var rib in AllRibs)
			{
				var name = rib.Name;
				var number = rib.Number;
				foreach (IRibSegment segment in rib.Segments)
				{
					// Once the data list is used up, the remaining segments get no row, and the
					// loop still runs over them without reading past the end.
					if (itemNumber >= SegmentsSpeedTimeData.Count) continue;

					var length = segment.RealLength();
					var smokeAverageTime = SegmentsSpeedTimeData[itemNumber].Item2;
					var noSmokeAverageTime = SegmentsSpeedTimeData[itemNumber].Item3;

					worksheet.Cell(counter, 1).Value = name;
					worksheet.Cell(counter, 2).Value = number;
					// Index is shown one-based.
					worksheet.Cell(counter, 3).Value = segment.Index + 1;
					worksheet.Cell(counter, 4).Value = length;
					worksheet.Cell(counter, 4).Style.NumberFormat.Format = LengthFormat;
					// Dip is written as its absolute value, so its sign is not shown.
					worksheet.Cell(counter, 5).Value = Math.Abs(segment.Dip);
					worksheet.Cell(counter, 5).Style.NumberFormat.Format = AngleFormat;
					worksheet.Cell(counter, 6).Value = SegmentsSpeedTimeData[itemNumber].Item1;
					worksheet.Cell(counter, 6).Style.NumberFormat.Format = SpeedFormat;
					worksheet.Cell(counter, 7).Value = noSmokeAverageTime;
					worksheet.Cell(counter, 7).Style.NumberFormat.Format = TimeFormat;
					worksheet.Cell(counter, 8).Value = smokeAverageTime;
					worksheet.Cell(counter, 8).Style.NumberFormat.Format = TimeFormat;
					// The total column is smoke-free time plus smoke time.
					worksheet.Cell(counter, 9).Value = noSmokeAverageTime + smokeAverageTime;
					worksheet.Cell(counter, 9).Style.NumberFormat.Format = TimeFormat;
					counter++;
					itemNumber++;
				}
			}
			worksheet.Cell(counter, 4).Style.NumberFormat.Format = LengthFormat;
			// Totals go in the row right after the last segment. The ranges start at row 3: D3 is
			// empty under the merged header and G3–I3 hold header text, which SUM ignores. With no
			// segments the range is just D3:D3.
			worksheet.Cell(counter, 4).SetFormulaA1($"=SUM(D3:D{counter - 1})");
			worksheet.Cell(counter, 7).Style.NumberFormat.Format = TimeFormat;
			worksheet.Cell(counter, 7).SetFormulaA1($"=SUM(G3:G{counter - 1})");
			worksheet.Cell(counter, 8).Style.NumberFormat.Format = TimeFormat;
			worksheet.Cell(counter, 8).SetFormulaA1($"=SUM(H3:H{counter - 1})");
			worksheet.Cell(counter, 9).Style.NumberFormat.Format = TimeFormat;
			worksheet.Cell(counter, 9).SetFormulaA1($"=SUM(I3:I{counter - 1})");

			#endregion

			#endregion
		}

		/// <summary>
		/// Writes the per-branch sheet and each plotter line's points. For every LineGraph it
		/// rewrites the same header and branch rows, then adds that line's point columns. With no
		/// LineGraph children this sheet stays empty.
		/// </summary>
		private void CreateDataPointTable(IXLWorksheet worksheet)
		{
			// Each line's points go to columns i*2+7 and i*2+8, so line 0 uses G and H and line 1
			// uses I and J. These lie to the right of the branch table's columns.
			var allLines = _exportToExcel.Plotter.Children.OfType<LineGraph>().ToList();

			for (var i = 0; i < allLines.Count; i++)
			{
				var line = allLines[i];

				#region Задание параметров таблицы

				var smokeCapture = worksheet.Cell(1, 1);
				smokeCapture.Value = IoC.LanguageIsEnglish ? "Time chart of miner movement" : "График времени движения горнорабочего";
				worksheet.Range(1, 1, 1, 6).Merge();
				smokeCapture.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;


				var travelTime = worksheet.Cell(2, 4);
				travelTime.Value = IoC.LanguageIsEnglish ? "Travel tTime" : "Время в пути";
				travelTime.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
				worksheet.Range(2, 4, 2, 6).Merge();

				// Шапка таблицы
				worksheet.Range(2, 1, 3, 1).Merge();
				worksheet.Range(2, 2, 3, 2).Merge();
				worksheet.Range(2, 3, 3, 3).Merge();

				#region Установка ячеек

				SetCell(2, 1, "Name", "Название", worksheet, 30);
				SetCell(2, 2, "Branch number", "Номер ветви", worksheet, 7);
				SetCell(2, 3, "Path length", "Длина пути", worksheet, 6);
				SetCell(3, 4, "Smoke-free atmosphere", "Незадымленная атмосфера, мин", worksheet, 15);
				SetCell(3, 5, "Smoke atmosphere", "Задымленная атмосфера, мин", worksheet, 15);
				SetCell(3, 6, "Common time", "Общее, мин", worksheet, 13);

				#endregion

				#endregion

				#region Формирование таблицы

				// Формирование таблицы с длинами ветвей
				worksheet.Cell(4, 3).Style.NumberFormat.Format = LengthFormat;
				worksheet.Cell(4, 5).Style.NumberFormat.Format = TimeFormat;
				// Branch rows start at row 4. itemNumber walks SegmentsSpeedTimeData in the same
				// flat order as the segment sheet, so branch times build from the same segment
				// values.
				var counter = 4;
				var itemNumber = 0;
				// These accumulate across ribs, so each branch row shows running totals from the
				// start of the route up to that branch, not the branch alone. Example: branches of
				// 100 m and 50 m show 100 and 150 in the length column.
				double allTime = 0, smokeTime = 0, pathLength = 0;
				foreach (var rib in AllRibs)
				{
					worksheet.Cell(counter, 1).Value = rib.Name;
					worksheet.Cell(counter, 2).Value = rib.Number;
					worksheet.Cell(counter, 3).Style.NumberFormat.Format = LengthFormat;
					worksheet.Cell(counter, 4).Style.NumberFormat.Format = TimeFormat;
					worksheet.Cell(counter, 5).Style.NumberFormat.Format = TimeFormat;
					worksheet.Cell(counter, 6).Style.NumberFormat.Format = TimeFormat;

					var currentSmokeTime = 0.0;
					var currentTime = 0.0;
					foreach (IRibSegment seg in rib.Segments)
					{
						pathLength += seg.RealLength();
						// Segments past the end of the data add length but no time.
						if (itemNumber < SegmentsSpeedTimeData.Count)
						{
							currentSmokeTime += SegmentsSpeedTimeData[itemNumber].Item2;
							currentTime += SegmentsSpeedTimeData[itemNumber].Item3;
							itemNumber++;
						}
					}
					// Item2 sums end up in column 5 (smoke header) and Item3 sums in column 4
					// (smoke-free header), which matches the column order of the segment sheet.
					allTime += currentSmokeTime;
					smokeTime += currentTime;
					worksheet.Cell(counter, 4).Value = smokeTime;
					worksheet.Cell(counter, 5).Value = allTime;
					worksheet.Cell(counter, 3).Value = pathLength;
					// The total column is the sum of both running times.
					worksheet.Cell(counter, 6).Value = smokeTime + allTime;
					counter++;
				}

				// The stride of 2 with a Y offset of 1 gives each line its own pair of columns
				// past the branch table.
				CreateDataPointTableSection(worksheet, line, i * 2 + 7);

				#endregion
			}
		}


		/// <summary>
		/// Writes one line's points from row 3 downward into a column pair, then records that
		/// pair's column letters with the line in the helper's LineInfos. The columns from 7 on lie
		/// clear of the branch table's columns 1–6.
		/// </summary>
		private void CreateDataPointTableSection(IXLWorksheet worksheet, LineGraph line, int columnIndex)
		{
			var points = line.GetPoints().ToList();
			for (var rowIndex = 0; rowIndex < points.Count; rowIndex++)
			{
				var point = points[rowIndex];

				var xCell = worksheet.Cell(3 + rowIndex, columnIndex);
				// A cell is filled only if it is blank, so any value already there is kept and
				// that point is dropped.
				if (string.IsNullOrWhiteSpace(Convert.ToString(xCell.Value)))
				{
					xCell.Value = point.X;
				}
				var yCell = worksheet.Cell(3 + rowIndex, columnIndex + 1);
				if (string.IsNullOrWhiteSpace(Convert.ToString(yCell.Value)))
				{
					yCell.Value = point.Y;
				}
			}

			_exportToExcel.LineInfos.Add(new LineGraphInfo(line)
			{
				XColumnName = worksheet.Column(columnIndex).ColumnLetter(),
				YColumnName = worksheet.Column(columnIndex + 1).ColumnLetter()
			});
		}

		/// <summary>
		/// The chart sheet is added first and left empty, so it is the first sheet. The workbook is
		/// saved before Export passes the same path to InsertChart.
		/// </summary>
		private void ExportDataTable(string fileName)
		{
			var workbook = new XLWorkbook();
			workbook.Worksheets.Add(_exportToExcel.ChartSheetName);
			var pointWorksheet = workbook.Worksheets.Add(DataSheetName);
			CreateDataPointTable(pointWorksheet);
			var segmentWorksheet = workbook.Worksheets.Add(DataSheetBySegments);
			CreateDataSegmentsTable(segmentWorksheet);

			workbook.SaveAs(fileName);
		}

		/// <summary>
		/// A null path throws at once. The save and the chart insertion run inside
		/// TryExecuteFileAction, and the file opens with its shell-associated program only when
		/// that call returns true.
		/// </summary>
		public void Export(string fileName)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException(nameof(fileName));
			}
			if (ErrorHandler.TryExecuteFileAction(() =>
			{
				ExportDataTable(fileName);
				// Runs after ExportDataTable, so the file is already saved and LineInfos already
				// holds every line's column letters.
				_exportToExcel.InsertChart(fileName);

			}))
			{
				Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
			}

		}
	}

}
