/*
 * Exports paired air and wall temperature lines to one Excel data sheet and charts each set on its
 * own sheet. Lines are matched by index: the i-th air-plotter line and the i-th wall-plotter line
 * share an X column and get separate Y columns, and their points are paired by position. Air line
 * infos go to the helper's LineInfos and wall line infos to a separate list. After saving, Export
 * inserts one chart per sheet from each list.
 */
using System;
using System.Linq;
using System.Windows;
using ClosedXML.Excel;
using System.Diagnostics;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;


namespace Microsoft.Research.DynamicDataDisplay
{
	public class ExportTemperaturesPlotter
	{
		private readonly string AirTemperatureSheetName = IoC.LanguageIsEnglish ? "Air Temperature" : "Температура воздуха";
		private readonly string WallTemperatureSheetName = IoC.LanguageIsEnglish ? "Wall Temperature" : "Температура стенок";
		private readonly string DataSheetName = IoC.LanguageIsEnglish ? "Data Table" : "Табличные данные";
		private readonly ExportToExcel _exportToExcel;
		private readonly Plotter _wallPlotter;
		/// <summary>
		/// Wall counterpart of the helper's LineInfos, filled while the points are written and
		/// passed to the second InsertChart.
		/// </summary>
		private List<LineGraphInfo> _wallLineInfos { get; set; } = new List<LineGraphInfo>();

		public bool SmoothLines
		{
			set => _exportToExcel.SmoothLines = value;
		}

		/// <summary>
		/// airPlotter must not be null. ribInfo and firstNode add the optional branch columns.
		/// </summary>
		public ExportTemperaturesPlotter(Plotter airPlotter, Plotter wallPlotter, [CanBeNull] IRib[] ribInfo = null, [CanBeNull] IRibEndNode firstNode = null)
		{
			RibInfo = ribInfo;
			FirstNode = firstNode;
			_exportToExcel = new ExportToExcel { DataSheetName = DataSheetName, Plotter = airPlotter ?? throw new ArgumentNullException(nameof(airPlotter)) };
			_wallPlotter = wallPlotter;
		}

		[CanBeNull]
		private IRib[] RibInfo { get; set; }
		[CanBeNull]
		private IRibEndNode FirstNode { get; set; }

		private void SetCell(int row, int column, string englishMessage, string russianMessage, IXLWorksheet worksheet, int width)
		{
			var cell = worksheet.Cell(row, column);
			cell.Value = IoC.LanguageIsEnglish ? englishMessage : russianMessage;
			cell.WorksheetColumn().Width = width;
			cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
			cell.Style.Alignment.WrapText = true;
		}

		/// <summary>
		/// Overload for text that is already localized, such as axis names.
		/// </summary>
		private void SetCell(int row, int column, string message, IXLWorksheet worksheet, int width)
		{
			var cell = worksheet.Cell(row, column);
			cell.Value = message;
			cell.WorksheetColumn().Width = width;
			cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
			cell.Style.Alignment.WrapText = true;
		}

		private void CreateDataPointTable(IXLWorksheet worksheet)
		{
			var allLines = _exportToExcel.Plotter.Children.OfType<LineGraph>().ToList();
			var allWallLines = _wallPlotter.Children.OfType<LineGraph>().ToList();

			var rowIndex = 4;
			var leftShift = 0;
			if (RibInfo != null)
			{
				leftShift = 4;

				#region Заполнение данных о ветвях

				SetCell(2, 1, "From node", "Начальный узел", worksheet, 12);
				SetCell(2, 2, "To node", "Конечный узел", worksheet, 12);
				SetCell(2, 3, "Rib name", "Название выработки", worksheet, 30);
				SetCell(2, 4, "Number", "Номер", worksheet, 10);

				if (FirstNode != null)
				{
					var currentNode = FirstNode;
					foreach (var rib in RibInfo)
					{
						// Same chain walk: the next node is whichever end of the rib differs from
						// the current node.
						var tmpNode = rib.ToNode != currentNode ? rib.ToNode : rib.FromNode;
						worksheet.Cell(rowIndex, 1).Value = currentNode.Number;
						worksheet.Cell(rowIndex, 2).Value = tmpNode.Number;
						worksheet.Cell(rowIndex, 3).Value = rib.Name;
						worksheet.Cell(rowIndex, 4).Value = rib.Number;
						currentNode = tmpNode;
						rowIndex++;
					}
				}

				#endregion
			}

			for (var i = 0; i < allLines.Count; i++)
			{
				var line = allLines[i];
				// The wall plotter needs at least as many LineGraph children as the air plotter,
				// or this index throws.
				var wallLine = allWallLines[i];

				#region Формирование графика

				// Each line takes three columns (X, air Y, wall Y), so the step is 3.
				var leftX = i * 3 + 1 + (i == 0 ? 0 : leftShift);
				var rightX = i * 3 + 1 + leftShift;

				var capture = worksheet.Cell(1, leftX);
				capture.Value = IoC.LanguageIsEnglish ? "Temperature" : "Температура";
				capture.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
				worksheet.Range(1, leftX, 1, rightX + 2).Merge();

				SetCell(2, rightX, ExportToExcel.HorizontalAxisName(_exportToExcel.Plotter, false), worksheet, 10);
				SetCell(2, rightX + 1, ExportToExcel.VerticalAxisName(_exportToExcel.Plotter, false), worksheet, 15);
				SetCell(2, rightX + 2, ExportToExcel.VerticalAxisName(_wallPlotter, false), worksheet, 15);

				CreateDataPointTableSection(worksheet, line, wallLine, rightX);

				#endregion
			}
		}

		private void CreateDataPointTableSection(IXLWorksheet worksheet, LineGraph line, LineGraph wallLine, int columnIndex)
		{
			var points = line.GetPoints().ToList();
			var wallPoints = wallLine.GetPoints().ToList();
			// The row count follows the air line's points, so the wall line needs at least that
			// many points. Only the wall Y values are written, not its X values.
			for (var rowIndex = 0; rowIndex < points.Count; rowIndex++)
			{
				var point = points[rowIndex];
				var wallPoint = wallPoints[rowIndex];

				worksheet.Cell(3 + rowIndex, columnIndex).Value = point.X;
				worksheet.Cell(3 + rowIndex, columnIndex + 1).Value = point.Y;
				worksheet.Cell(3 + rowIndex, columnIndex + 2).Value = wallPoint.Y;
			}

			_exportToExcel.LineInfos.Add(new LineGraphInfo(line)
			{
				XColumnName = worksheet.Column(columnIndex).ColumnLetter(),
				YColumnName = worksheet.Column(columnIndex + 1).ColumnLetter()
			});

			// The wall series reuses the air X column, so its chart plots wall Y against air X.
			_wallLineInfos.Add(new LineGraphInfo(wallLine)
			{
				XColumnName = worksheet.Column(columnIndex).ColumnLetter(),
				YColumnName = worksheet.Column(columnIndex + 2).ColumnLetter()
			});
		}

		private void ExportDataTable(string fileName)
		{
			var workbook = new XLWorkbook();
			// Both chart sheets are created empty ahead of the data sheet, so each InsertChart
			// call in Export can be given its own sheet's name.
			workbook.Worksheets.Add(AirTemperatureSheetName);
			workbook.Worksheets.Add(WallTemperatureSheetName);
			var pointWorksheet = workbook.Worksheets.Add(DataSheetName);
			CreateDataPointTable(pointWorksheet);

			workbook.SaveAs(fileName);
		}

		public void Export(string fileName)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException(nameof(fileName));
			}
			if (ErrorHandler.TryExecuteFileAction(() =>
			{
				ExportDataTable(fileName);
				// Two inserts run on the saved file, each with its own plotter, line info list and
				// target sheet. Both finish before the file is opened.
				_exportToExcel.InsertChart(fileName, _exportToExcel.Plotter, _exportToExcel.LineInfos, AirTemperatureSheetName);
				_exportToExcel.InsertChart(fileName, _wallPlotter, _wallLineInfos, WallTemperatureSheetName);
			}))
			{
				Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
			}
		}
	}
}
