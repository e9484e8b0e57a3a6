/*
 * Exports a plotter's lines to an Excel workbook, with one X/Y column pair per line under a title
 * and axis names. The pairs can be preceded by a four-column list of the route's branches and
 * their end nodes. Export saves the data sheet, has ExportToExcel insert the chart from the
 * recorded column letters, and then offers to open the file.
 */
using System;
using System.Linq;
using System.Windows;
using ClosedXML.Excel;
using System.Diagnostics;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;


namespace Microsoft.Research.DynamicDataDisplay
{
	public class ExportPlotterToExcelTask
	{
		private readonly string DataSheetName = IoC.LanguageIsEnglish ? "Data Table" : "Табличные данные"; 
		private readonly ExportToExcel _exportToExcel;

		public bool SmoothLines
		{
			set => _exportToExcel.SmoothLines = value;
		}

		/// <summary>
		/// Only the plotter is required. Without ribInfo the line columns start at column A.
		/// </summary>
		public ExportPlotterToExcelTask(Plotter plotter, [CanBeNull] IRib[] ribInfo = null, [CanBeNull] IRibEndNode firstNode = null)
		{
			RibInfo = ribInfo;
			FirstNode = firstNode;
			_exportToExcel = new ExportToExcel { DataSheetName = DataSheetName, Plotter = plotter ?? throw new ArgumentNullException(nameof(plotter)) };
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
		/// With RibInfo, columns 1–4 list the branches from row 4 and leftShift moves every line's
		/// columns four to the right. The line data itself starts at row 3.
		/// </summary>
		private void CreateDataPointTable(IXLWorksheet worksheet)
		{
			var allLines = _exportToExcel.Plotter.Children.OfType<LineGraph>().ToList();
			var rowIndex = 4;
			var leftShift = 0;
			if (RibInfo != null)
			{
				leftShift = 4;
				SetCell(2, 1, "From node", "Начальный узел", worksheet, 12);
				SetCell(2, 2, "To node", "Конечный узел", worksheet, 12);
				SetCell(2, 3, "Rib name", "Название выработки", worksheet, 30);
				SetCell(2, 4, "Number", "Номер", worksheet, 10);

				// Without FirstNode only the branch headers are written.
				if (FirstNode != null)
				{
					var currentNode = FirstNode;
					foreach (var rib in RibInfo)
					{
						// Walks the route as a chain, taking as the next node whichever end of the
						// rib is not the current node. Example: from node A, a rib A→B gives B; a
						// following rib C→B has ToNode equal to B, so C is taken.
						var tmpNode = rib.ToNode != currentNode ? rib.ToNode : rib.FromNode;
						worksheet.Cell(rowIndex, 1).Value = currentNode.Number;
						worksheet.Cell(rowIndex, 2).Value = tmpNode.Number;
						worksheet.Cell(rowIndex, 3).Value = rib.Name;
						worksheet.Cell(rowIndex, 4).Value = rib.Number;
						currentNode = tmpNode;
						rowIndex++;
					}
				}
			}

			for (var i = 0; i < allLines.Count; i++)
			{
				var line = allLines[i];

				// Формирование графика
				var leftX = i * 2 + 1;
				var rightX = leftX + leftShift;

				var smokeCapture = worksheet.Cell(1, rightX);
				smokeCapture.Value = line.Description.Brief;
				smokeCapture.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
				// The title merge starts at rightX, so it spans only this line's own X and Y columns.
				worksheet.Range(1, rightX, 1, rightX + 1).Merge();

				var horizontalNameCell = worksheet.Cell(2, rightX);
				horizontalNameCell.Value = ExportToExcel.HorizontalAxisName(_exportToExcel.Plotter, false);
				horizontalNameCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;

				var verticalNameCell = worksheet.Cell(2, rightX + 1);
				verticalNameCell.Value = ExportToExcel.VerticalAxisName(_exportToExcel.Plotter, false);
				verticalNameCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;

				CreateDataPointTableSection(worksheet, line, rightX);
			}
		}

		/// <summary>
		/// Writes X and Y from row 3 down, overwriting whatever is there, then records the column
		/// letters with the line in the helper's LineInfos.
		/// </summary>
		private void CreateDataPointTableSection(IXLWorksheet worksheet, LineGraph line, int columnIndex)
		{
			var points = line.GetPoints().ToList();
			for (var rowIndex = 0; rowIndex < points.Count; rowIndex++)
			{
				var point = points[rowIndex];
				worksheet.Cell(3 + rowIndex, columnIndex).Value = point.X;
				worksheet.Cell(3 + rowIndex, columnIndex + 1).Value = point.Y;
			}

			_exportToExcel.LineInfos.Add(new LineGraphInfo(line)
			{
				XColumnName = worksheet.Column(columnIndex).ColumnLetter(),
				YColumnName = worksheet.Column(columnIndex + 1).ColumnLetter()
			});
		}

		/// <summary>
		/// The empty chart sheet comes first, and the file is saved before InsertChart receives its
		/// path.
		/// </summary>
		private void ExportDataTable(string fileName)
		{
			var workbook = new XLWorkbook();
			workbook.Worksheets.Add(_exportToExcel.ChartSheetName);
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
				_exportToExcel.InsertChart(fileName);

			}))
			{
				// With no message box service the file is saved but not opened. Otherwise it opens
				// only when the user answers Yes.
				if (IoC.MessageBox == null) return;
				var confirmOpenFileMessage = IoC.LanguageIsEnglish
					? "Open the generated file?"
					: "Открыть сгенерированный файл?";
				if (IoC.MessageBox.ShowAskMessage(confirmOpenFileMessage, false) == MessageBoxResult.Yes)
				{
					Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
				}
			}

		}
	}
}
