/*
 * Builds an Excel workbook with ClosedXML. It writes a bold header row, then one row per section
 * that has recirculation, sorted by display name. Each row holds the section's required air
 * quantity and its recirculated air, converted to the user's display unit for air quantity.
 */
using System;
using System.Linq;
using ClosedXML.Excel;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Excel report listing the sections with recirculation: required air quantity and recirculated air
	/// (as the RecirculationIndicator column shows it).
	/// </summary>
	public sealed class RecirculationReport : IMineSectionReport
	{
		public string DisplayName => IoC.LanguageIsEnglish ? "Recirculation in mine sections" : "Рециркуляция на участках";

		public double OrderIndex => 110;

		public string FileFilter => IoC.LanguageIsEnglish ? "Excel files|*.xlsx" : "Файлы Excel|*.xlsx";

		public bool IsApplicable(MineSection section) => true;

		public bool UseWaitingForm => true;

		public bool CanBeConfigured => false;

		/// <summary>
		/// The section argument is ignored: the report covers every section of the model.
		/// </summary>
		public bool Generate(string fileName, MineSection section = null)
		{
			if (fileName == null)
				throw new ArgumentNullException(nameof(fileName));

			var english = IoC.LanguageIsEnglish;
			var unit = IoC.UnitStr(AirQQuantity.IdValue);
			var workbook = new XLWorkbook();
			var worksheet = workbook.Worksheets.Add(english ? "Recirculation" : "Рециркуляция");
			worksheet.Cell(1, 1).Value = english ? "Section name" : "Название участка";
			// Headers carry the unit string of the same quantity that UnitDisplayValue converts
			// the values into.
			worksheet.Cell(1, 2).Value = (english ? "Required air quantity, " : "Требуемый расход, ") + unit;
			worksheet.Cell(1, 3).Value = (english ? "Recirculated air, " : "Рециркуляция, ") + unit;
			worksheet.Row(1).Style.Font.Bold = true;
			worksheet.Column(1).Width = 60;
			worksheet.Columns(2, 3).Width = 25;

			int row = 2;
			// When no section has recirculation, only the header row is saved.
			foreach (var mineSection in IoC.MineSections.Sections.Where(s => s.HasRecirculation()).OrderBy(s => s.DisplayName))
			{
				// A new calculation object is used per section. RecirculationQ is read from it
				// only after Calculate has run for that section, so this order must be kept.
				var calc = new MineSectionCalculation();
				var consumption = calc.Calculate(mineSection, false);
				worksheet.Cell(row, 1).Value = mineSection.DisplayName;
				worksheet.Cell(row, 2).Value = IoC.UnitDisplayValue(AirQQuantity.IdValue, consumption.MaxQ);
				worksheet.Cell(row, 3).Value = IoC.UnitDisplayValue(AirQQuantity.IdValue, calc.RecirculationQ);
				row++;
			}

			workbook.SaveAs(fileName);
			// Always returns true when it returns at all; failures inside ClosedXML propagate as
			// exceptions.
			return true;
		}

		public void Configure()
		{
		}

		public object ShowSubWindow() => null;
	}
}
