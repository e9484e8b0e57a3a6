/*
 * Builds an xlsx workbook that holds a plotted blast-wave chart and a per-rib table of pressure
 * calculations, then opens the file. Export runs ExportDataTable, which creates three sheets: one
 * for the chart, one hidden sheet holding each line's points, and one holding the calculation
 * table. It then passes the saved file to the shared ExportToExcel helper to insert the chart. The
 * helper is the state the two steps share: the point-table code fills its LineInfos with the
 * column letters that the chart later reads.
 */
using Microsoft.Research.DynamicDataDisplay;
using ClosedXML.Excel;
using System;
using BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution;
using System.Windows;
using System.Globalization;
using System.Diagnostics;
using BRASAREX.EmergencyPlan;
using System.Linq;
using BRASAREX;
using BRASAREX.WelmeRen.Common;
namespace BRASAREX.EmergencyPlan
{
	/// <summary>
	/// Графики диаграмма ударной волны
	/// </summary>
	public sealed class ExportImpactWavePlotter
	{
		/// <summary>
		/// Rib records in the order the table lists them; the body also treats element i + 1 as the
		/// rib that follows element i when it derives the pressure drop between them.
		/// </summary>
		private readonly ExplodedNetRib[] _explodedNetRibs;
		/// <summary>
		/// Holds the plotter, sheet names and line column mappings that the chart insertion needs
		/// after the workbook is saved.
		/// </summary>
		private readonly ExportToExcel _exportToExcel;
		#region Public Properties

		/// <summary>
		/// Говорит о том, скруглять ли линии на графике в таблице Excel
		/// </summary>
		public bool SmoothLines { set { _exportToExcel.SmoothLines = value; } }

		/// <summary>
		/// Link target for the hyperlinked header of column 11 of the calculation table.
		/// </summary>
		private readonly string MainURL = @"https://docs.cntd.ru/document/901899801";

		/// <summary>
		/// Link target placed on the formula cell of each rib's closing row.
		/// </summary>
		private readonly string FormulasURL = @"https://docs.cntd.ru/api/document/901899801/content/text/block/2?#P0053";

		/// <summary>
		/// Instance initializers read the language flag when each plotter is constructed, so sheet
		/// names stay fixed even if the language changes afterwards.
		/// </summary>
		private readonly string ChartDataSheet = IoC.LanguageIsEnglish ? "Data Table" : "Табличные данные";

		/// <summary>
		/// Passed to ExportToExcel as its data sheet name, and also used when adding the hidden
		/// sheet, so the chart and the sheet agree on the name.
		/// </summary>
		private readonly string DataSheetName = IoC.LanguageIsEnglish ? "Chart data" : "Данные для графика";
		#endregion Public Properties

		#region Constructors

		/// <summary>
		/// A null plotter throws before any field is set. Line smoothing starts on until
		/// SmoothLines is assigned.
		/// </summary>
		public ExportImpactWavePlotter(
			Plotter plotter,
			ExplodedNetRib[] explodedNetRibs)
		{
			_exportToExcel = new ExportToExcel
			{
				DataSheetName = DataSheetName,
				Plotter = plotter ?? throw new ArgumentNullException(nameof(plotter)),
				AppendSheetNameOnChart = false,
				SmoothLines = true,
			};
			_explodedNetRibs = explodedNetRibs;
		}
		#endregion Constructors

		#region Methods
		/// <summary>
		/// Таблица данных точек графиков
		/// </summary>
		/// <param name="worksheet"></param>
		private void CreateDataPointTable(IXLWorksheet worksheet)
		{
			// Each LineGraph child of the plotter gets its own pair of columns, in child order.
			var lines = _exportToExcel.Plotter.Children.OfType<LineGraph>().ToList();
			for (int i = 0; i < lines.Count; i++)
			{
				int xColumnIndex = i * 2 + 1;
				int yColumnIndex = xColumnIndex + 1;
				var line = lines[i];

				// Row 1 holds the line title merged across its two columns, row 2 holds the axis
				// names, and the points start at row 3.
				var titleCell = worksheet.Cell(1, xColumnIndex);
				titleCell.Value = line.Description.Brief;
				titleCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
				titleCell.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
				titleCell.WorksheetColumn().Width = 45;
				worksheet.Range(1, xColumnIndex, 1, yColumnIndex).Merge();

				var xHeaderCell = worksheet.Cell(2, xColumnIndex);
				xHeaderCell.Value = ExportToExcel.HorizontalAxisName(_exportToExcel.Plotter);
				xHeaderCell.WorksheetColumn().Width = 20;
				xHeaderCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
				var yHeaderCell = worksheet.Cell(2, yColumnIndex);
				yHeaderCell.Value = ExportToExcel.VerticalAxisName(_exportToExcel.Plotter);
				yHeaderCell.WorksheetColumn().Width = 25;
				yHeaderCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

				// This call also registers the line's column letters with the chart helper, so
				// every line written here becomes a chart series.
				CreateDataPointTableSection(worksheet, line, xColumnIndex);
			}
		}
		/// <summary>
		/// Поместить данные одной линии на другой WorkSheet
		/// <paramref name="worksheet" />
		/// <paramref name="line" />
		/// </summary>
		private void CreateDataPointTableSection(IXLWorksheet worksheet, LineGraph line, int columnIndex)
		{
			// The points are buffered into a list so they can be indexed by row. Point k goes to
			// row 3 + k, below the two header rows.
			var points = line.GetPoints().ToList();

			for (int rowIndex = 0; rowIndex < points.Count; rowIndex++)
			{
				Point point = points[rowIndex];
				worksheet.Cell(3 + rowIndex, columnIndex).Value = point.X;
				worksheet.Cell(3 + rowIndex, columnIndex + 1).Value = point.Y;
			}

			// The X and Y column letters are recorded so the chart series can reference the data
			// written just above.
			_exportToExcel.LineInfos.Add(
				new LineGraphInfo(line)
				{
					XColumnName = worksheet.Column(columnIndex).ColumnLetter(),
					YColumnName = worksheet.Column(columnIndex + 1).ColumnLetter()
				});
		}

        /// <summary>
        ///     Экспорт данных графика в <paramref name="fileName" />.
        /// </summary>
        public void Export(string fileName)
		{
			// The null check runs before any file work, so TryExecuteFileAction never receives a
			// null path.
			if (fileName == null)
				throw new ArgumentNullException(nameof(fileName));

            if (ErrorHandler.TryExecuteFileAction(() =>
			{
                // Saving must come first, because InsertChart is handed the path of the workbook
                // that this call writes.
                ExportDataTable(fileName);
                _exportToExcel.InsertChart(fileName);
            }))
			{
				// The file is opened through the shell only if the file action reported success
				// and a message box service is registered.
				if (IoC.MessageBox == null)
					return;
				Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
			}
		}
		#endregion Methods

		#region Impact wave

		/// <summary>
		/// Построение xlsx документа 
		/// </summary>
		/// <param name="fileName"></param>
		private void ExportDataTable(string fileName)
        {
            // Создаем рабочую книгу Excel
            var wb = new XLWorkbook();

			//Добавляем первый лист
			IXLWorksheet worksheetChart = wb.Worksheets.Add(_exportToExcel.ChartSheetName);
			// The chart sheet gets a 30-high title row merged from B1 to I1. Its remaining layout
			// is left to InsertChart.
			var titleCell = worksheetChart.Cell(1, 2);
			titleCell.Value = "График ударной волны";
			//Высота ячейки
			titleCell.WorksheetRow().Height = 30;
			worksheetChart.Range(1, 2, 1, 9).Merge();
			titleCell.Style.Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center);

			//Добавляем второй лист, для хранения табличных данных для построения графика
      		IXLWorksheet worksheetData = wb.Worksheets.Add(DataSheetName);
			// The points must be written to this sheet before it is hidden, and before saving,
			// because the chart reads them from here.
			CreateDataPointTable(worksheetData);
			worksheetData.Hide(); // Скрытие второго листа

			//Добавляем третий лист
			IXLWorksheet worksheetTable = wb.Worksheets.Add(ChartDataSheet);
			// The calculation table goes on the third, visible sheet.
			CreateTabularCalculationsTable(worksheetTable);

			//Сохраняем книгу Excel в файл
			wb.SaveAs(fileName);
		}

		/// <summary>
		/// Picks the English or Russian caption from the language flag, then applies a fixed column
		/// width, a row height of 30, centring and word wrap.
		/// </summary>
		private static void SetHeaderCell(int row, int column, string englishMessage, string russianMessage, IXLWorksheet worksheet, int width)
        {
            var cell = worksheet.Cell(row, column);
            cell.Value = IoC.LanguageIsEnglish ? englishMessage : russianMessage;

            // ширина ячейки
            cell.WorksheetColumn().Width = width;
            //Высота ячейки
            cell.WorksheetRow().Height = 30;
            // Отображение текста по центру
            cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            // Перенос слов
            cell.Style.Alignment.WrapText = true;
        }


		/// <summary>
		/// Преобразовать double значение в строку с отображаемой единицой измерения
		/// </summary>
		/// <param name="value"></param>
		/// <param name="unitId"></param>
		private static string DoubleToString(double value, Guid? unitId = null)
		{
			// Without a unit id the raw value is written as is. With one, it is converted to the
			// display unit first. The non-null assertion means a null result from the conversion
			// throws here.
			var outputValue = value;
			if (unitId != null)
				outputValue = IoC.UnitDisplayValue(unitId.Value, value, true)!.Value;
			// The invariant culture always gives a '.' decimal separator, so 1234.5 is written as
			// "1234.5" whatever the user's locale.
			return outputValue.ToString(CultureInfo.InvariantCulture);
		}
		/// <summary>
		/// Вставить формулу
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <param name="title">Заголовок ссылки</param>
		/// <param name="link">Ссылка на формулу</param>
		/// <param name="width">Ширина ссылки</param>
		private static void InsertFormula(IXLWorksheet worksheet, int rowIndex, int column, string link, string title, int width = 0)
		{
			// A null or empty title leaves the cell untouched. This is how the bulkhead rows, and
			// closing rows without a formula, keep column 11 blank.
			if (string.IsNullOrEmpty(title))
				return;
			var cell = worksheet.Cell(rowIndex, column);
			cell.Hyperlink = new XLHyperlink(link);
			cell.Value = title;
			cell.Style.Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center);
			
			// Увеличиваем ширину ячейки
			if (width != 0)
				cell.WorksheetColumn().Width = width;

			// Отображение текста по центру
			cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

			// Перенос слов
			cell.Style.Alignment.WrapText = true;
		}

		/// <summary>
		/// Создание строки заголовков
		/// </summary>
		/// <param name="worksheet">Лист для заполнения</param>
		/// <param name="rowIndex">Номер строки</param>
		private void CreateTableHeader(IXLWorksheet worksheet, int rowIndex)
		{
			// Fifteen columns are written in a fixed order. Column 11 is a hyperlink cell, and
			// every other column is a plain caption. Unit suffixes come from the same quantity ids
			// that the body passes to DoubleToString.
			var pressureStr = IoC.UnitStr(ExplosionPressureQuantity.IdValue);
			SetHeaderCell(rowIndex, 1, "Rib name", "Название выработки", worksheet, 12);
			SetHeaderCell(rowIndex, 2, "Rib number", "Номер выработки", worksheet, 10);
			SetHeaderCell(rowIndex, 3, "Segment number", "Номер сегмента", worksheet, 9);
			SetHeaderCell(rowIndex, 4, @$"Initial pressure, {pressureStr}", @$"Давление начальное, {pressureStr}", worksheet, 15);
			SetHeaderCell(rowIndex, 5, @$"Length, {IoC.UnitStr(RibLengthQuantity.IdValue)}", @$"Длина, {IoC.UnitStr(RibLengthQuantity.IdValue)}", worksheet, 11);
			SetHeaderCell(rowIndex, 6, "Coef. length loss", "Коэф. потери по длине", worksheet, 13);
			SetHeaderCell(rowIndex, 7, $"Pressure loss along length, {pressureStr}", $"Потеря давления по длине, {pressureStr}", worksheet, 17);
			SetHeaderCell(rowIndex, 8, "Angle, °", "Угол наклона, °", worksheet, 11);
			SetHeaderCell(rowIndex, 9, $"Cross-sectional area, {IoC.UnitStr(RibCrossAreaQuantity.IdValue)}", $"Площадь сечения, {IoC.UnitStr(RibCrossAreaQuantity.IdValue)}", worksheet, 12);
			SetHeaderCell(rowIndex, 10, $"Perimeter, {IoC.UnitStr(RibPerimeterQuantity.IdValue)}", $"Периметр, {IoC.UnitStr(RibPerimeterQuantity.IdValue)}", worksheet, 12);
			InsertFormula(worksheet , rowIndex, 11, MainURL, IoC.LanguageIsEnglish ? "The formula from the order" : "Формула из распоряжения", 14);
			SetHeaderCell(rowIndex, 12, "Coef. turning losses", "Коэф. потери на повороте", worksheet, 15);
			SetHeaderCell(rowIndex, 13, @$"Pressure loss when turning, {pressureStr}", @$"Потеря давления на повороте, {pressureStr}", worksheet, 17);
			SetHeaderCell(rowIndex, 14, @$"Pressure loss when bulkheads, {pressureStr}", @$"Потеря давления на перемычках, {pressureStr}", worksheet, 17);
			SetHeaderCell(rowIndex, 15, @$"Final pressure, {pressureStr}", @$"Давление конечное, {pressureStr}", worksheet, 15);
		}
		/// <summary>
		/// Body values arrive already formatted as strings, then are right-aligned and wrapped.
		/// </summary>
		private static void SetBodyCell(IXLWorksheet worksheet, int rowIndex, int column, string value)
		{
			var cell = worksheet.Cell(rowIndex, column);
			cell.Value = value;
			cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
			cell.Style.Alignment.WrapText = true;
		}

		/// <summary>
		/// Сздание тела таблицы
		/// </summary>
		/// <param name="worksheet">Лист для заполнения</param>
		/// <param name="rowIndex">Номер строки</param>
		private void CreateTableBody(IXLWorksheet worksheet, int rowIndex)
		{
			// Each rib produces one row per bulkhead, followed by one closing row. rowIndex is a
			// local copy and advances once per written row.
			for (int i = 0; i < _explodedNetRibs.Length; i++)
			{
				var explodedNetRib = _explodedNetRibs[i];
				ExplodedNetRib? nextExplodedNetRib = null;
				if (i < _explodedNetRibs.Length - 1)
					nextExplodedNetRib = _explodedNetRibs[i + 1];

				#region Переменные для формул
				var index = explodedNetRib.OriginalRibSegment.Index; // Индекс сегмента
				var name = explodedNetRib.OriginalRibSegment.Rib.Name; // Имя выработки
				var number = explodedNetRib.OriginalRibSegment.Rib.Number; // Номер выработки
				// This tracks the position of the last bulkhead processed, not a length. It stays
				// 0 until the first bulkhead is handled.
				double segmentLength = 0.0; // Длина перемычки
				double startPressure = explodedNetRib.StartPressure.Pressure; // Начальное давление
				double startExplosionPressure = explodedNetRib.StartExplosionPressure; // Начальное давление взрыва
				#endregion Переменные для формул
				foreach (var bulkheadInfo in explodedNetRib.Bulkheads)
				{
				#region Переменные для формул

					// Each bulkhead row shows the stretch since the previous bulkhead. For
					// bulkheads at 40 and 100, the lengths shown are 40 and 60. Start pressure and
					// the pressure used for the coefficient carry forward from one bulkhead to the
					// next.
					var pressureChange = bulkheadInfo.PressureBefore - bulkheadInfo.PressureAfter;
					var segmentLengthPart = bulkheadInfo.SegmentLength - segmentLength;
					var lengthLoss = startPressure - bulkheadInfo.PressureBefore;
				#endregion Переменные для формул
					SetBodyCell(worksheet, rowIndex, 1, name);
					SetBodyCell(worksheet, rowIndex, 2, number);
					SetBodyCell(worksheet, rowIndex, 3, DoubleToString(index + 1));
					SetBodyCell(worksheet, rowIndex, 4, DoubleToString(startPressure, ExplosionPressureQuantity.IdValue));
					SetBodyCell(worksheet, rowIndex, 5, DoubleToString(segmentLengthPart, RibLengthQuantity.IdValue));
					SetBodyCell(worksheet, rowIndex, 6, DoubleToString(explodedNetRib.CalculateK(startExplosionPressure)));
					SetBodyCell(worksheet, rowIndex, 7, DoubleToString(lengthLoss, ExplosionPressureQuantity.IdValue));
					// Bulkhead rows always write 0 in columns 8, 12 and 13, and leave column 11
					// empty.
					SetBodyCell(worksheet, rowIndex, 8, DoubleToString(0));
					SetBodyCell(worksheet, rowIndex, 9, DoubleToString(explodedNetRib.CrossArea, RibCrossAreaQuantity.IdValue));
					SetBodyCell(worksheet, rowIndex, 10, DoubleToString(explodedNetRib.Perimeter, RibPerimeterQuantity.IdValue));
					InsertFormula(worksheet, rowIndex, 11, FormulasURL, string.Empty);
					SetBodyCell(worksheet, rowIndex, 12, DoubleToString(0));
					SetBodyCell(worksheet, rowIndex, 13, DoubleToString(0, ExplosionPressureQuantity.IdValue));
					SetBodyCell(worksheet, rowIndex, 14, DoubleToString(pressureChange, ExplosionPressureQuantity.IdValue));
					SetBodyCell(worksheet, rowIndex, 15, DoubleToString(bulkheadInfo.PressureAfter, ExplosionPressureQuantity.IdValue));
					segmentLength = bulkheadInfo.SegmentLength;
					startPressure = bulkheadInfo.PressureAfter;
					startExplosionPressure = bulkheadInfo.NextPressure;
					rowIndex++;
				}

				// Falls back to 0 when EndOutRibs is null.
				double xStartAbscissa = explodedNetRib.EndOutRibs?.FirstOrDefault(r => r.Item3).Item2.Item2 ?? 0;
				// With no bulkhead, or only a bulkhead at position 0, the closing length is Length
				// minus ExplodedRibOffset. For Length 150 and offset 10, that gives 140. Otherwise
				// it is Length minus the last bulkhead position, so a last bulkhead at 100 gives
				// 50.
				double segmentLengthEnd = segmentLength == 0
					? explodedNetRib.Length - explodedNetRib.ExplodedRibOffset - segmentLength
					: explodedNetRib.Length - segmentLength;

				var pressureBefore = explodedNetRib.EndPressure.Pressure;
				// For the last rib there is no next rib, so pressureAfter and pressureLoss are
				// null and column 13 shows 0. The final pressure then falls back to the rib's own
				// end pressure.
				var pressureAfter = nextExplodedNetRib?.StartPressure.Pressure;
				var finalPressure = nextExplodedNetRib?.StartPressure.Pressure ?? explodedNetRib.EndPressure.Pressure;
				var pressureLoss = pressureBefore - pressureAfter;
				// Zero when the calculation continues, and null (written as 0) when ACalculation
				// is missing.
				var inclinationAngle = explodedNetRib.IsContinueACalculation ? 0 : explodedNetRib.ACalculation?.CalculateA();

				SetBodyCell(worksheet, rowIndex, 1, name);
				SetBodyCell(worksheet, rowIndex, 2, number);
				SetBodyCell(worksheet, rowIndex, 3, DoubleToString(index + 1));
				SetBodyCell(worksheet, rowIndex, 4, DoubleToString(startPressure, ExplosionPressureQuantity.IdValue));
				SetBodyCell(worksheet, rowIndex, 5, DoubleToString(segmentLengthEnd, RibLengthQuantity.IdValue));
				SetBodyCell(worksheet, rowIndex, 6, DoubleToString(explodedNetRib.CalculateK(startExplosionPressure)));
				// This is the loss over the stretch after the last bulkhead, measured from the
				// pressure carried forward past that bulkhead.
				SetBodyCell(worksheet, rowIndex, 7, DoubleToString(startPressure - explodedNetRib.EndPressure.Pressure, ExplosionPressureQuantity.IdValue));
				SetBodyCell(worksheet, rowIndex, 8, DoubleToString(xStartAbscissa));
				SetBodyCell(worksheet, rowIndex, 9, DoubleToString(explodedNetRib.CrossArea, RibCrossAreaQuantity.IdValue));
				SetBodyCell(worksheet, rowIndex, 10, DoubleToString(explodedNetRib.Perimeter, RibPerimeterQuantity.IdValue));
				InsertFormula(worksheet, rowIndex, 11, FormulasURL, explodedNetRib.ACalculation?.Formula);
				SetBodyCell(worksheet, rowIndex, 12, DoubleToString(inclinationAngle ?? 0));
				SetBodyCell(worksheet, rowIndex, 13, DoubleToString(pressureLoss ?? 0, ExplosionPressureQuantity.IdValue));
				SetBodyCell(worksheet, rowIndex, 14, DoubleToString(0, ExplosionPressureQuantity.IdValue));
				SetBodyCell(worksheet, rowIndex, 15, DoubleToString(finalPressure, ExplosionPressureQuantity.IdValue));
				rowIndex++;

			}
		}

		/// <summary>
		/// Создаем таблицу вычислений ударной волны
		/// </summary>
		/// <param name="worksheet"></param>
		private void CreateTabularCalculationsTable(IXLWorksheet worksheet)
		{
			// The header occupies row 1, so the body starts at row 2.
			CreateTableHeader(worksheet, 1);
			CreateTableBody(worksheet, 2);
		}
		#endregion Impact wave
	}
}
