/*
 * Builds an Excel worksheet listing every rib type from RibTypeService.Default, one row per type
 * sorted by name, and then offers to open the saved file. Export runs the build-and-save inside
 * ErrorHandler.TryExecuteFileAction. CreateTableHeader fills row 1 and returns the first data row,
 * which CreateTableRows uses as its base. FormatHeaderCell and FormatCell give the cells borders,
 * font size and wrapping, and every label follows IoC.LanguageIsEnglish.
 */
using ClosedXML.Excel;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Diagnostics;
using System.Linq;
using Units = BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	internal class RibTypeExportTask
    {
		/// <summary>
		/// The open prompt appears only when TryExecuteFileAction returns true and a message box
		/// service is registered.
		/// </summary>
		public void Export(string fileName)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException(nameof(fileName));
			}

			if (ErrorHandler.TryExecuteFileAction(() =>
			{
				var workbook = new XLWorkbook();
				var worksheet = workbook.AddWorksheet(IoC.LanguageIsEnglish ? "Airway Types" : "Типы выработок");

				// The header must be written first, because its return value is the row where the
				// data starts.
				int rowIdx = CreateTableHeader(worksheet);
				CreateTableRows(worksheet, rowIdx);

				workbook.SaveAs(fileName);
			}))
			{
				if (IoC.MessageBox != null)
				{
					string question = IoC.LanguageIsEnglish ? "Open the generated file?" : "Открыть сгенерированный файл?";
					if (IoC.MessageBox.ShowAskMessage(question) == System.Windows.MessageBoxResult.Yes)
					{
						// UseShellExecute hands the .xlsx to the program the system associates
						// with it, instead of starting the file name as an executable.
						Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
					}
				}
			}
		}

		private int CreateTableHeader(IXLWorksheet worksheet)
		{
			//name
			var nameCell = worksheet.Cell(1, 1);
			nameCell.Value = IoC.LanguageIsEnglish ? "Airway Type" : "Тип выработки";
			FormatHeaderCell(nameCell, 25);

			//сечение
			var sectionAreaCell = worksheet.Cell(1, 2);
			sectionAreaCell.Value = IoC.LanguageIsEnglish ? "Cross-Section Area" : "Площадь поперечного сечения";
			FormatHeaderCell(sectionAreaCell, 13);

			var perimeterCell = worksheet.Cell(1, 3);
			perimeterCell.Value = IoC.LanguageIsEnglish ? "Perimeter" : "Периметр";
			FormatHeaderCell(perimeterCell, 13);

			var kfactorCell = worksheet.Cell(1, 4);
			kfactorCell.Value = IoC.LanguageIsEnglish ? "K-Factor" : "Коэффициент шероховатости";
			FormatHeaderCell(kfactorCell, 16);

			var maxAirVArea = worksheet.Cell(1, 5);
			maxAirVArea.Value = IoC.LanguageIsEnglish ? "Max Air Velocity" : "Максимальная скорость";
			FormatHeaderCell(maxAirVArea, 16);

			var capitalCostsHeader = worksheet.Cell(1, 6);
			capitalCostsHeader.Value = IoC.LanguageIsEnglish ? "Capital costs" : "Капитальные затраты";
			FormatHeaderCell(capitalCostsHeader, 16);

			var operatingCostsHeader = worksheet.Cell(1, 7);
			operatingCostsHeader.Value = IoC.LanguageIsEnglish ? "Operating costs" : "Эксплуатационные затраты";
			FormatHeaderCell(operatingCostsHeader, 20);

			var maintenancePIHeader = worksheet.Cell(1, 8);
			maintenancePIHeader.Value = IoC.LanguageIsEnglish ? "Maintenance PI" : "Содержание ПИ";
			FormatHeaderCell(maintenancePIHeader, 16);

			// Row 1 holds the headers, so data begins at row 2.
			return 2;
		}

		/// <summary>
		/// Besides styling, this sets the width of the whole column, so each header call also sizes
		/// the data cells below it.
		/// </summary>
		private void FormatHeaderCell(IXLCell cell, double width)
		{
			cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
			cell.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
			cell.Style.Font.FontSize = 12;

			var border = cell.Style.Border;
			border.TopBorder = XLBorderStyleValues.Thin;
			border.BottomBorder = XLBorderStyleValues.Thin;
			border.LeftBorder = XLBorderStyleValues.Thin;
			border.RightBorder = XLBorderStyleValues.Thin;
			cell.Style.Alignment.WrapText = true;
			cell.WorksheetColumn().Width = width;
		}

		private void CreateTableRows(IXLWorksheet worksheet, int rowIndex)
		{
			// Ordering by Name gives alphabetical rows, and ToList allows indexed access. An empty
			// list leaves only the header row.
			var ribTypes = RibTypeService.Default.RibTypes.OrderBy(t => t.Name).ToList();
			for (int i = 0; i < ribTypes.Count; ++i)
			{
				var ribType = ribTypes[i];
				var nameCell = worksheet.Cell(rowIndex + i, 1);
				nameCell.Value = ribType.Name;
				FormatCell(nameCell);
				// Must come after FormatCell, which right-aligns the cell. This overrides the
				// alignment to left for names only.
				nameCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;

				//Cross section area
				double sectionArea = ribType.CrossSectionArea;
				var areaCell = worksheet.Cell(rowIndex + i, 2);
				// IoC converts the value to its display unit, and the unit text is appended, so
				// the cell holds text rather than a number.
				areaCell.Value = IoC.UnitDisplayValueStr(RibCrossAreaQuantity.IdValue, sectionArea) + " " + IoC.UnitStr(RibCrossAreaQuantity.IdValue);
				FormatCell(areaCell);

				//Perimeter
				double? perimeter = ribType.CrossSectionType()?.PerimeterToAreaRatio * Math.Sqrt(sectionArea);
				var perimeterCell = worksheet.Cell(rowIndex + i, 3);
				perimeterCell.Value = perimeter.HasValue ? IoC.UnitDisplayValueStr(RibPerimeterQuantity.IdValue, perimeter) + " " + IoC.UnitStr(RibPerimeterQuantity.IdValue) : "-";
				FormatCell(perimeterCell);

				//Friction factor
				var frictionFactor = ribType.SurfaceType()?.Alpha;
				var frictionFactorCell = worksheet.Cell(rowIndex + i, 4);
				frictionFactorCell.Value = frictionFactor.HasValue ? IoC.UnitDisplayValueStr(RibFrictionFactorQuantity.IdValue, frictionFactor) + " " + IoC.UnitStr(RibFrictionFactorQuantity.IdValue) : "-";
				FormatCell(frictionFactorCell);

				//Max air velocity
				var maxAirVelocity = ribType.MaxAirVelocity;
				var maxAirVelocityCell = worksheet.Cell(rowIndex + i, 5);
				maxAirVelocityCell.Value = maxAirVelocity.HasValue ? IoC.UnitDisplayValueStr(AirVelocityQuantity.IdValue, maxAirVelocity) + " " + IoC.UnitStr(AirVelocityQuantity.IdValue) : "-";
				FormatCell(maxAirVelocityCell);

				//Capital costs
				var capitalCosts = ribType.CapitalCosts;
				var capitalCostsCell = worksheet.Cell(rowIndex + i, 6);
				capitalCostsCell.Value = capitalCosts.HasValue ? IoC.UnitDisplayValueStr(RibCapitalCostsQuantity.IdValue, capitalCosts) + " " + IoC.UnitStr(RibCapitalCostsQuantity.IdValue) : "-";
				FormatCell(capitalCostsCell);

				//Operating costs
				var operatingCosts = ribType.OperatingCosts;
				var operatingCostsCell = worksheet.Cell(rowIndex + i, 7);
				operatingCostsCell.Value = operatingCosts.HasValue ? IoC.UnitDisplayValueStr(RibOperatingCostsQuantity.IdValue, operatingCosts) + " " + IoC.UnitStr(RibOperatingCostsQuantity.IdValue) : "-";
				FormatCell(operatingCostsCell);

				//Maintenance PI
				var maintenancePI = ribType.MaintenancePI;
				var maintenancePICell = worksheet.Cell(rowIndex + i, 8);
				// MaintenancePI is non-nullable here. Unlike the other columns, it gets no unit
				// conversion and is printed in invariant culture with a literal percent sign.
				maintenancePICell.Value = maintenancePI.ToString(System.Globalization.CultureInfo.InvariantCulture) + " %";
				FormatCell(maintenancePICell);
			}
		}

		/// <summary>
		/// Same styling as FormatHeaderCell, but right-aligned and with no column width, so data
		/// rows never resize columns.
		/// </summary>
		private void FormatCell(IXLCell cell)
		{
			cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
			cell.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
			cell.Style.Font.FontSize = 12;

			var border = cell.Style.Border;
			border.TopBorder = XLBorderStyleValues.Thin;
			border.BottomBorder = XLBorderStyleValues.Thin;
			border.LeftBorder = XLBorderStyleValues.Thin;
			border.RightBorder = XLBorderStyleValues.Thin;
			cell.Style.Alignment.WrapText = true;
		}

	}
}
