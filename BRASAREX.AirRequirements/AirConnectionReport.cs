using System;
using System.Linq;
using ClosedXML.Excel;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Excel report listing the air connections between sections: the section that gives the air,
	/// the one that takes it, the kind of air and the share of the flow.
	/// </summary>
	public sealed class AirConnectionReport : IMineSectionReport
	{
		public string DisplayName => IoC.LanguageIsEnglish ? "Air connections between mine sections" : "Связи участков по воздуху";

		public double OrderIndex => 111;

		public string FileFilter => IoC.LanguageIsEnglish ? "Excel files|*.xlsx" : "Файлы Excel|*.xlsx";

		public bool IsApplicable(MineSection section) => true;

		public bool UseWaitingForm => false;

		public bool CanBeConfigured => false;

		/// <summary>
		/// The section argument is ignored: the report covers the connections of every section.
		/// </summary>
		public bool Generate(string fileName, MineSection section = null)
		{
			if (fileName == null)
				throw new ArgumentNullException(nameof(fileName));

			var english = IoC.LanguageIsEnglish;
			var workbook = new XLWorkbook();
			var worksheet = workbook.Worksheets.Add(english ? "Air connections" : "Связи по воздуху");
			worksheet.Cell(1, 1).Value = english ? "Source section" : "Участок-источник";
			worksheet.Cell(1, 2).Value = english ? "Target section" : "Участок-получатель";
			worksheet.Cell(1, 3).Value = english ? "Air" : "Воздух";
			worksheet.Cell(1, 4).Value = english ? "Share of flow, %" : "Доля расхода, %";
			worksheet.Row(1).Style.Font.Bold = true;
			worksheet.Columns(1, 2).Width = 50;
			worksheet.Columns(3, 4).Width = 20;

			int row = 2;
			foreach (var target in IoC.MineSections.Sections.OrderBy(s => s.DisplayName))
			{
				foreach (var connection in target.InAirConnections())
				{
					worksheet.Cell(row, 1).Value = IoC.MineSections.Section(connection.SourceSectionId)?.DisplayName ?? "";
					worksheet.Cell(row, 2).Value = target.DisplayName;
					worksheet.Cell(row, 3).Value = IoC.Language.Text(connection.AirType == AirTypes.Fresh
						? MineSectionAirPropsText.FreshAirId : MineSectionAirPropsText.ReusedAirId);
					worksheet.Cell(row, 4).Value = connection.QShare * 100d;
					row++;
				}
			}

			workbook.SaveAs(fileName);
			return true;
		}

		public void Configure()
		{
		}

		public object ShowSubWindow() => null;
	}
}
