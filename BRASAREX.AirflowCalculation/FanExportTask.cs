/*
 * Writes a fan's performance data to an Excel workbook and then adds a chart drawing to it.
 * ClosedXML first builds the workbook and saves it. For the forward curves, and separately for the
 * reversed ones, it adds an empty chart sheet and a data sheet holding three stacked tables:
 * pressure curves, duty point and efficiency curves. While the tables are written, the column
 * letters and point counts of each series are collected into instance lists. The saved file is
 * then reopened with the Open XML SDK, and each chart sheet gets a drawing part that refers to the
 * data sheets by name. The data tables must therefore be written before the chart step runs.
 */
using ClosedXML.Excel;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BRASAREX.AirflowCalculation
{
	partial class FanExportTask
	{
		/// <summary>
		/// Column of the first pressure line's H values; the tables themselves start one column to
		/// the left, in column 1.
		/// </summary>
		public const int TableDataStartColumn = 2;
		/// <summary>
		/// Divisor for the flow step; each pressure section writes one more row than this count.
		/// </summary>
		public const int PressureLinePointCount = 9;

		/// <summary>
		/// These names are fixed when the instance is built and are used both to create the sheets
		/// and to find them again when the file is reopened, so both steps see the same language.
		/// </summary>
		private readonly string ChartSheetName = IoC.LanguageIsEnglish ? "Charts" : "Графики";
		private readonly string ReverseChartSheetName = IoC.LanguageIsEnglish ? "Charts (reverse)" : "Графики (реверс)";
		private readonly string DataSheetName = IoC.LanguageIsEnglish ? "Data Table" : "Табличные данные";
		private readonly string ReverseDataSheetName = IoC.LanguageIsEnglish ? "Data Table (reverse)" : "Табличные данные (реверс)";

		/// <summary>
		/// Filled while the data tables are written, one entry per curve or efficiency line in
		/// column order, and cleared again on each rebuild.
		/// </summary>
		private List<FanPressureLineInfo> _pressureLines = new List<FanPressureLineInfo>();
		private List<FanPressureLineInfo> _reversePressureLines = new List<FanPressureLineInfo>();
		private List<FanEfficiencyLineInfo> _efficiencyLines = new List<FanEfficiencyLineInfo>();
		private List<FanEfficiencyLineInfo> _reverseEfficiencyLines = new List<FanEfficiencyLineInfo>();
		/// <summary>
		/// Set by the efficiency table to the row of its first point value.
		/// </summary>
		private int _efficiencyPointsRowIndex = 1;
		/// <summary>
		/// Set by the duty point table to the row that holds its Q and H values.
		/// </summary>
		private int _dutyPointRowIndex;

		private readonly Guid? _currentVentModeId;

		/// <summary>
		/// The optional vent mode id is passed to every FanProperties lookup, so all tables and the
		/// chart describe that mode.
		/// </summary>
		public FanExportTask(IRibItem fan, Guid? currentVentModeId = null)
        {
			Fan = fan ?? throw new ArgumentNullException(nameof(fan));
			_currentVentModeId = currentVentModeId;
		}

		public IRibItem Fan { get; private set; }

		/// <summary>
		/// Таблицы характеристик вентилятора и их графики в файл Excel; затем предлагает открыть файл.
		/// </summary>
		public void Export(string fileName)
		{
			// The workbook is saved first and reopened for the chart. The user is asked about
			// opening it only if that whole action succeeds and a message box service is
			// available.
			if (fileName == null)
				throw new ArgumentNullException(nameof(fileName));
			if (ErrorHandler.TryExecuteFileAction(() =>
			{
				ExportDataTable(fileName);
				InsertChart(fileName);
			}) && IoC.MessageBox != null)
			{
				var message = IoC.LanguageIsEnglish ? "Open the generated file?" : "Открыть сгенерированный файл?";
				if (IoC.MessageBox.ShowAskMessage(message, false) == MessageBoxResult.Yes)
					System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(fileName) { UseShellExecute = true });
			}
		}

		/// <summary>
		/// Writes the bold title in row 1 and merges it across two columns per curve of the
		/// requested direction. For example, three curves merge columns 1 to 6. The returned 2 is
		/// used by the caller as the row for the blade angle headings.
		/// </summary>
		private int CreatePressureLineTableHeader(IXLWorksheet worksheet, bool reversedCurves)
		{
			var title = worksheet.Cell(1, TableDataStartColumn - 1);
			title.Value = IoC.LanguageIsEnglish ? "Pressure Curves" : "Напорные характеристики";
			title.Style.Font.Bold = true;

			var fanLineCount = FanProperties.FanTemplate(Fan, _currentVentModeId).Curves.Count(c => c.IsReversed == reversedCurves);

			if (fanLineCount > 0)
				worksheet.Range(
					1,
					TableDataStartColumn - 1,
					1,
					fanLineCount * 2).Merge();

			return TableDataStartColumn;
		}

		/// <summary>
		/// Writes one blade angle as two columns: a merged angle heading, then Q and H titles, then
		/// PressureLinePointCount + 1 rows of flow and pressure, converted to display units. It
		/// returns the column letters so that chart series can point at these cells.
		/// </summary>
		private FanPressureLineInfo CreatePressureLineSection(
				IXLWorksheet worksheet,
				int rowIndex,
				int columnIndex,
				FanCurve fanCurve)
		{
			var fanAngleCell = worksheet.Cell(rowIndex, columnIndex);
			fanAngleCell.Value = string.Format("{0} °", fanCurve.BladeAngle);
			fanAngleCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
			worksheet.Range(rowIndex, columnIndex, rowIndex, columnIndex + 1).Merge();

			var qTitle = worksheet.Cell(rowIndex + 1, columnIndex);
			qTitle.Value = "Q";
			qTitle.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

			var hTitle = worksheet.Cell(rowIndex + 1, columnIndex + 1);
			hTitle.Value = "H";
			hTitle.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

			var P = FanProperties.FanPressure(Fan, fanCurve, _currentVentModeId);

			// A reversed fan gets a negative flow range, for example -100 to 0 instead of 0 to
			// 100.
			double minQ = Fan.IsReversed ? -100 : 0;
			double maxQ = Fan.IsReversed ? 0 : 100;

			// Without a bulkhead, the range comes from the curve's own MinQ and MaxQ. For a
			// reversed fan these are negated and swapped, so MinQ 10 and MaxQ 80 give -80 to -10.
			if (FanProperties.FanInstallationType(Fan, _currentVentModeId) == FanInstallationTypes.WithoutBulkhead) // в стволе изменяем таблицу
			{
				minQ = Fan.IsReversed ? -P.MaxQ : P.MinQ;
				maxQ = Fan.IsReversed ? -P.MinQ : P.MaxQ;
			}

			double Q = minQ;
			// With the default range of 0 to 100, dQ is 100 / 8 = 12.5. The loop then writes Q =
			// 0, 12.5, 25 and so on for ten rows.
			double dQ = (maxQ - minQ) / (PressureLinePointCount - 1);

			for (int i = 0; i < PressureLinePointCount + 1; i++)
			{
				var hValue = worksheet.Cell(rowIndex + i + 2, columnIndex + 1);
				// Pressure is taken from the characteristic at the raw flow, before the flow is
				// converted for display.
				double pressure = P.Pressure(Q, 0);
				double hValueToDisplay = IoC.UnitDisplayValue(FanPressureQuantity.IdValue, pressure, true).Value;
                hValue.Value = hValueToDisplay;
                var qValue = worksheet.Cell(rowIndex + i + 2, columnIndex);
				double qValueToDisplay = IoC.UnitDisplayValue(FanQQuantity.IdValue, Q, true).Value;
				qValue.Value = qValueToDisplay;

				Q = Q + dQ;
			}

			return new FanPressureLineInfo(fanCurve)
			{
				QColumn = worksheet.Column(columnIndex).ColumnLetter(),
				HColumn = worksheet.Column(columnIndex + 1).ColumnLetter()
			};
		}

		/// <summary>
		/// Clears the matching list so that a rebuild does not append duplicate entries. It then
		/// writes one section per curve of that direction, ordered by blade angle, with each
		/// section two columns to the right of the last. The returned row is the first row below
		/// the data: 2 + 9 + 3 = 14, after the angle row (2), the title row (3) and data rows 4 to
		/// 13.
		/// </summary>
		private int CreatePressureLineTable(IXLWorksheet worksheet, bool reversedCurves)
		{
			if (reversedCurves)
				_reversePressureLines.Clear();
			else
				_pressureLines.Clear();
			
			int dataTableRowIndex = CreatePressureLineTableHeader(worksheet, reversedCurves);
			int colIndex = TableDataStartColumn - 1;

			foreach (var fanCurve in FanProperties.FanTemplate(Fan, _currentVentModeId)
				.Curves
				.Where(c => c.IsReversed == reversedCurves)
				.OrderBy(c => c.BladeAngle))
			{
				var line = CreatePressureLineSection(worksheet, dataTableRowIndex, colIndex, fanCurve);
				if (reversedCurves)
					_reversePressureLines.Add(line);
				else
					_pressureLines.Add(line);
				colIndex = colIndex + 2; // для каждого угла лопасти 2 значения (Q и H)
			}

			return dataTableRowIndex + PressureLinePointCount + 3;
		}

		/// <summary>
		/// Builds an Excel number format with the given count of decimal places. For example, 3
		/// gives "0.000" and 0 gives "0".
		/// </summary>
		private string CreateNumberFormat(int digitsAfterComma)
        {
			if (digitsAfterComma == 0)
				return "0";
			
			string format = "0.";

			for (int i = 0; i < digitsAfterComma; i++)
				format += "0";
			
			return format;
		}

		/// <summary>
		/// Writes the duty point below the pressure table. The title is at rowIndex + 1, the Q and
		/// H titles at rowIndex + 2 and the values at rowIndex + 3. Starting from 14, the values
		/// land in row 17 and 18 is returned.
		/// </summary>
		private int CreateDutyPointTable(IXLWorksheet worksheet, int rowIndex)
		{
			var dutyPointTitle = worksheet.Cell(rowIndex + 1, 1);
			dutyPointTitle.Value = IoC.LanguageIsEnglish ? "Duty Point" : "Рабочая точка";
			dutyPointTitle.Style.Font.Bold = true;

			worksheet.Range(rowIndex + 1, 1, rowIndex + 1, 2).Merge();

			var qTitle = worksheet.Cell(rowIndex + 2, 1);
			qTitle.Value = "Q";
			qTitle.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

			var hTitle = worksheet.Cell(rowIndex + 2, 2);
			hTitle.Value = "H";
			hTitle.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

			// The duty point's pressure comes from the fan's current curve, evaluated at the flow
			// stored on Fan.Rib.
			var P = FanProperties.FanPressure(Fan, FanProperties.FanCurve(Fan, _currentVentModeId), _currentVentModeId);

			var qValue = worksheet.Cell(rowIndex + 3, 1);
			double q = Fan.Rib.Q;
			double? qValueToDisplay = IoC.UnitDisplayValue(FanQQuantity.IdValue, q, true);
            qValue.Value = qValueToDisplay;
            // The display values are formatted with the decimal places configured for each
            // quantity. The pressure curve cells get no explicit format.
            qValue.Style.NumberFormat.Format = CreateNumberFormat(IoC.DigitsAfterComma(FanQQuantity.IdValue));
			qValue.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

			var hValue = worksheet.Cell(rowIndex + 3, 2);
			double pressure = P.Pressure(q, 0);
			double? hValueToDisplay = IoC.UnitDisplayValue(FanPressureQuantity.IdValue, pressure, true);
			hValue.Value = hValueToDisplay;
			hValue.Style.NumberFormat.Format = CreateNumberFormat(IoC.DigitsAfterComma(FanPressureQuantity.IdValue));
			hValue.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

			_dutyPointRowIndex = rowIndex + 3;

			return rowIndex + 4;
		}

        /// <summary>
        /// Runs the efficiency line finder for the requested direction and writes one two-column
        /// section per line that has more than two points, ordered by efficiency. Starting from row
        /// 18, the title goes in row 19, the efficiency headings in 20, the Q and H titles in 21
        /// and the points from 22. That is why the first point row is rowIndex + 4.
        /// </summary>
        private void CreateEfficiencyLineTable(IXLWorksheet worksheet, int rowIndex, bool reversedCurves)
		{
			var lineFinder = new FanEfficiencyLinesFinder(Fan, reversedCurves, _currentVentModeId);
			lineFinder.Run();

			int colIndex = TableDataStartColumn - 1;

			var efficiencyLines = reversedCurves ? _reverseEfficiencyLines : _efficiencyLines;
			efficiencyLines.Clear();

			_efficiencyPointsRowIndex = rowIndex + 4;

			foreach (var line in lineFinder.Lines.Where(l => l.TotalPointCount > 2).OrderBy(l => l.Efficiency))
			{
				var lineInfo = CreateEfficiencyTableSection(line, worksheet, rowIndex + 2, colIndex);
				efficiencyLines.Add(lineInfo);
				colIndex = colIndex + 2; // для каждой линии КПД 2 значения (Q и H)
			}

			var chartTitle = worksheet.Cell(rowIndex + 1, 1);
			chartTitle.Value = IoC.LanguageIsEnglish ? "Efficiency Curves" : "Значения КПД";
			chartTitle.Style.Font.Bold = true;

			// With no qualifying lines, the title stays in a single unmerged cell.
			if (efficiencyLines.Count > 0)
				worksheet.Range(
					rowIndex + 1,
					1,
					rowIndex + 1,
					efficiencyLines.Count * 2).Merge();
		}

		/// <summary>
		/// Heads the section with the efficiency value and its unit, then lists the line's points.
		/// The ascending points come first in reverse order, followed by the descending points in
		/// their own order. For example, ascending A1, A2, A3 and descending D1, D2 fill the rows
		/// A3, A2, A1, D1, D2. The returned counts show where the first block ends.
		/// </summary>
		private FanEfficiencyLineInfo CreateEfficiencyTableSection(FanEfficiencyLine line, IXLWorksheet worksheet, int rowIndex, int columnIndex)
		{
			var efficiencyTitle = worksheet.Cell(rowIndex, columnIndex);
			efficiencyTitle.Value = IoC.UnitDisplayValueStr(FanEfficiencyQuantity.IdValue, line.Efficiency, true, false) + IoC.UnitStr(FanEfficiencyQuantity.IdValue);
			efficiencyTitle.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
			worksheet.Range(rowIndex, columnIndex, rowIndex, columnIndex + 1).Merge();

			var qTitle = worksheet.Cell(rowIndex + 1, columnIndex);
			qTitle.Value = "Q";
			qTitle.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

			var hTitle = worksheet.Cell(rowIndex + 1, columnIndex + 1);
			hTitle.Value = "H";
			hTitle.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

			rowIndex = rowIndex + 2;

			var orderedPointsAsc = line.AscendingPoints.ToList();

			for (int i = orderedPointsAsc.Count - 1; i >= 0; i--)
			{
				AddEfficiencyTableValue(orderedPointsAsc[i], worksheet, rowIndex, columnIndex);
				++rowIndex;
			}

			var orderedPointsDesc = line.DescendingPoints.ToList();

			for (int i = 0; i < orderedPointsDesc.Count; ++i)
			{
				AddEfficiencyTableValue(orderedPointsDesc[i], worksheet, rowIndex, columnIndex);
                ++rowIndex;
			}

			return new FanEfficiencyLineInfo()
            {
                QColumn = worksheet.Column(columnIndex).ColumnLetter(),
                HColumn = worksheet.Column(columnIndex + 1).ColumnLetter(),
                AscendingPointsCount = line.AscendingPoints.Count(),
                DescendingPointsCount = line.DescendingPoints.Count(),
            };
		}

		/// <summary>
		/// Writes one point as its flow (X) and pressure (Y), each converted to display units.
		/// </summary>
		private void AddEfficiencyTableValue(Point point, IXLWorksheet worksheet, int rowIndex, int columnIndex)
		{
			var qValue = worksheet.Cell(rowIndex, columnIndex);
			double? qValueToDisplay = IoC.UnitDisplayValue(FanQQuantity.IdValue, point.X, true);
			qValue.Value = qValueToDisplay;
			qValue.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

			var hValue = worksheet.Cell(rowIndex, columnIndex + 1);
			double? hValueToDisplay = IoC.UnitDisplayValue(FanPressureQuantity.IdValue, point.Y, true);
			hValue.Value = hValueToDisplay;
			hValue.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
		}

		/// <summary>
		/// The forward sheets are created when there is any forward curve or no curves at all, so
		/// an empty template still yields one sheet pair. Reversed sheets are added only when
		/// reversed curves exist.
		/// </summary>
		private void ExportDataTable(string fileName)
        {
			using (var workbook = new XLWorkbook())
			{
				var curves = FanProperties.FanTemplate(Fan, _currentVentModeId).Curves;

				if (curves.Any(c => !c.IsReversed) || curves.Count() == 0)
					CreateChart(workbook, ChartSheetName, DataSheetName, false);

				if (curves.Any(c => c.IsReversed))
					CreateChart(workbook, ReverseChartSheetName, ReverseDataSheetName, true);

				workbook.SaveAs(fileName);
			}
		}

        /// <summary>
        /// The empty chart sheet is added before its data sheet, so it comes first in the workbook.
        /// The tables are then stacked, with each table starting at the row the previous one
        /// returned.
        /// </summary>
        private void CreateChart(XLWorkbook workbook, string chartSheetName, string dataSheetName, bool reversedCurves)
        {
			workbook.Worksheets.Add(chartSheetName);
			var dataTableWorksheet = workbook.Worksheets.Add(dataSheetName);

			int rowIndex = CreatePressureLineTable(dataTableWorksheet, reversedCurves);
			rowIndex = CreateDutyPointTable(dataTableWorksheet, rowIndex);
			CreateEfficiencyLineTable(dataTableWorksheet, rowIndex, reversedCurves);
		}

		/// <summary>
		/// Uses the same direction tests as the data step, except that no chart is inserted when
		/// the template has no curves.
		/// </summary>
		private void InsertChart(string fileName)
        {
			var curves = FanProperties.FanTemplate(Fan, _currentVentModeId).Curves;

			if (curves.Any(c => !c.IsReversed))
				InsertChart(fileName, ChartSheetName, DataSheetName, _pressureLines, _efficiencyLines);

			if (curves.Any(c => c.IsReversed))
				InsertChart(fileName, ReverseChartSheetName, ReverseDataSheetName, _reversePressureLines, _reverseEfficiencyLines);
		}

        /// <summary>
        /// Finds the chart sheet by name and returns without changes if it is absent. It then links
        /// a drawing element under relationship id "rId1", saves the worksheet, and adds the
        /// drawing part and its chart.
        /// </summary>
        private void InsertChart(string fileName, string chartWorksheet, string dataWorksheet, List<FanPressureLineInfo> pressureLines, List<FanEfficiencyLineInfo> efficiencyLines)
        {
			using (var document = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(fileName, true))
			{
				var sheet = document.WorkbookPart.Workbook.Descendants<DocumentFormat.OpenXml.Spreadsheet.Sheet>().FirstOrDefault(s => (string)s.Name == chartWorksheet);

				if (sheet == null)
					return;

				var worksheetPart = (DocumentFormat.OpenXml.Packaging.WorksheetPart)document.WorkbookPart.GetPartById(sheet.Id);

				var tableParts = worksheetPart.Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.TableParts>().FirstOrDefault();

				var drawing = new DocumentFormat.OpenXml.Spreadsheet.Drawing()
				{
					Id = "rId1"
				};

				// The spreadsheet schema requires the drawing element to come before tableParts in
				// a worksheet; a sheet without tables takes it at its end.
				if (tableParts != null)
					tableParts.InsertBeforeSelf(drawing);
				else
					worksheetPart.Worksheet.Append(drawing);

				worksheetPart.Worksheet.Save();

				var drawingPart = InsertDrawing(worksheetPart);

				InsertChart(drawingPart, dataWorksheet, pressureLines, efficiencyLines);
			}
		}

		/// <summary>
		/// Creates the drawings part under "rId1", the id that the worksheet's drawing element
		/// refers to. It then anchors a single graphic frame between the cell markers (1, 1) and
		/// (10, 27). The anchor alone sets the chart's size, so the transform extents stay zero.
		/// </summary>
		private DocumentFormat.OpenXml.Packaging.DrawingsPart InsertDrawing(DocumentFormat.OpenXml.Packaging.WorksheetPart worksheetPart)
		{
			var drawingsPart = worksheetPart.AddNewPart<DocumentFormat.OpenXml.Packaging.DrawingsPart>("rId1");

			drawingsPart.WorksheetDrawing = new DocumentFormat.OpenXml.Drawing.Spreadsheet.WorksheetDrawing();

			var twoCellAnchor = drawingsPart.WorksheetDrawing.AppendChild(new DocumentFormat.OpenXml.Drawing.Spreadsheet.TwoCellAnchor());
			twoCellAnchor.Append(new DocumentFormat.OpenXml.Drawing.Spreadsheet.FromMarker(
				new DocumentFormat.OpenXml.Drawing.Spreadsheet.ColumnId("1"),
				new DocumentFormat.OpenXml.Drawing.Spreadsheet.ColumnOffset("0"),
				new DocumentFormat.OpenXml.Drawing.Spreadsheet.RowId("1"),
				new DocumentFormat.OpenXml.Drawing.Spreadsheet.RowOffset("0")));

			twoCellAnchor.Append(new DocumentFormat.OpenXml.Drawing.Spreadsheet.ToMarker(
				new DocumentFormat.OpenXml.Drawing.Spreadsheet.ColumnId("10"),
				new DocumentFormat.OpenXml.Drawing.Spreadsheet.ColumnOffset("0"),
				new DocumentFormat.OpenXml.Drawing.Spreadsheet.RowId("27"),
				new DocumentFormat.OpenXml.Drawing.Spreadsheet.RowOffset("0")));

			var graphicFrame = twoCellAnchor.AppendChild(new DocumentFormat.OpenXml.Drawing.Spreadsheet.GraphicFrame());

			graphicFrame.Append(new DocumentFormat.OpenXml.Drawing.Spreadsheet.NonVisualGraphicFrameProperties(
				new DocumentFormat.OpenXml.Drawing.Spreadsheet.NonVisualDrawingProperties()
				{
					Id = 2U,
					Name = "Chart 1",
				}, new DocumentFormat.OpenXml.Drawing.Spreadsheet.NonVisualGraphicFrameDrawingProperties()));

			graphicFrame.Append(new DocumentFormat.OpenXml.Drawing.Spreadsheet.Transform(
				new DocumentFormat.OpenXml.Drawing.Offset()
				{
					X = 0L,
					Y = 0L,
				},
				new DocumentFormat.OpenXml.Drawing.Extents()
				{
					Cx = 0L,
					Cy = 0L
				}));

			// The chart reference only resolves if a chart part is related to this drawings part
			// under the same "rId1" id. The URI marks the graphic data as a DrawingML chart.
			graphicFrame.Append(new DocumentFormat.OpenXml.Drawing.Graphic(
			new DocumentFormat.OpenXml.Drawing.GraphicData(
				new DocumentFormat.OpenXml.Drawing.Charts.ChartReference()
				{
					Id = "rId1",
				})
			{
				Uri = "http://schemas.openxmlformats.org/drawingml/2006/chart"
			}));

			// The client data element closes the anchor after the graphic frame, as the drawing
			// schema orders it.
			twoCellAnchor.Append(new DocumentFormat.OpenXml.Drawing.Spreadsheet.ClientData());

			drawingsPart.WorksheetDrawing.Save();
			return drawingsPart;
		}
	}
}
