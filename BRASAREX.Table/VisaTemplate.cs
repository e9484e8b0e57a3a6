/*
 * Rebuilds a given table node as an approval stamp. After removing every column and row it adds
 * six columns and four 10 mm rows. Rows 0 to 2 are single borderless cells spanning all six
 * columns. Row 3 is a fill-in line made of quote marks, two blanks drawn by their bottom borders,
 * the current year and a suffix.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.Table
{
	class VisaTemplate : ITableTemplate
	{
		public string DisplayName => IoC.LanguageIsEnglish ? "Approval" : "Утверждаю";

		public void Apply(INode table)
		{
			if (table == null)
			{
				throw new ArgumentNullException("table");
			}

			while (EditOperations.ColumnWidths(table).Count > 0)
			{
				EditOperations.RemoveColumn(table, 0);
			}
			while (EditOperations.RowHeights(table).Count > 0)
			{
				EditOperations.RemoveRow(table, 0);
			}

			EditOperations.AddColumn(table, Conversions.FromMmToPixel(5));
			EditOperations.AddColumn(table, Conversions.FromMmToPixel(10));
			EditOperations.AddColumn(table, Conversions.FromMmToPixel(5));
			EditOperations.AddColumn(table, Conversions.FromMmToPixel(30));
			EditOperations.AddColumn(table, Conversions.FromMmToPixel(13));
			EditOperations.AddColumn(table, Conversions.FromMmToPixel(5));

			for (int rowIndex = 0; rowIndex < 4; ++rowIndex)
			{
				EditOperations.InsertRow(table, 0, Conversions.FromMmToPixel(10));
			}

			EditOperations.UpdateCell(table, 0, 0,
				cell =>
				{
					cell.ColumnSpan = 6;
					cell.Text = IoC.LanguageIsEnglish ? "APPROVED" : "\"УТВЕРЖДАЮ\"";
					cell.Borders = CellBorders.None;
					cell.FontSize = Conversions.FromMmToPixel(5);
				}
			);

			// Border thickness is set once for the whole table at 0.2 mm, not per cell.
			TableProperties.SetBorderThickness(table, Conversions.FromMmToPixel(0.2));

			EditOperations.UpdateCell(table, 1, 0,
				cell =>
				{
					cell.ColumnSpan = 6;
					cell.Text = IoC.LanguageIsEnglish ? "Chief Engineer" : "Главный инженер рудника";
					cell.Borders = CellBorders.None;
					cell.FontSize = Conversions.FromMmToPixel(5);
				}
			);

			EditOperations.UpdateCell(table, 2, 0,
				cell =>
				{
					cell.ColumnSpan = 6;
					cell.Text = IoC.LanguageIsEnglish ? "Surname and Initials" : "Фамилия И.О.";
					cell.Borders = CellBorders.None;
					cell.FontSize = Conversions.FromMmToPixel(5);
				}
			);

			EditOperations.UpdateCell(table, 3, 0,
				cell =>
				{
					cell.Text = "\"";
					cell.Borders = CellBorders.None;
					cell.FontSize = Conversions.FromMmToPixel(5);
				}
			);

			// Columns 1 and 3 keep only a bottom border, which draws blank underlines after the
			// quote marks in columns 0 and 2.
			EditOperations.UpdateCell(table, 3, 1,
				cell =>
				{
					cell.Borders = CellBorders.Bottom;
					cell.FontSize = Conversions.FromMmToPixel(5);
				}
			);

			EditOperations.UpdateCell(table, 3, 2,
				cell =>
				{
					cell.Text = "\"";
					cell.Borders = CellBorders.None;
					cell.FontSize = Conversions.FromMmToPixel(5);
				}
			);

			EditOperations.UpdateCell(table, 3, 3,
				cell =>
				{
					cell.Borders = CellBorders.Bottom;
					cell.FontSize = Conversions.FromMmToPixel(5);
				}
			);

			EditOperations.UpdateCell(table, 3, 4,
				cell =>
				{
					// The year comes from the local clock at the moment Apply runs and is stored
					// as plain text.
					cell.Text = DateTime.Now.Year.ToString();
					cell.Borders = CellBorders.None;
					cell.FontSize = Conversions.FromMmToPixel(5);
				}
			);

			EditOperations.UpdateCell(table, 3, 5,
				cell =>
				{
					// In English the suffix cell gets empty text but still has its borders removed
					// and its font size set.
					cell.Text = IoC.LanguageIsEnglish ? "" : "г.";
					cell.Borders = CellBorders.None;
					cell.FontSize = Conversions.FromMmToPixel(5);
				}
			);
		}
	}
}
