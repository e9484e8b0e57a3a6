/*
 * Rebuilds a given table node as a three-column signature log. It removes every column and row,
 * adds columns of 65, 50 and 50 mm, and inserts seven rows. Row 0 holds italic 5 mm captions, and
 * column 0 of rows 1 to 6 holds a blank fill-in date line. Text follows the interface language.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.Table
{
	class SchemaChangeLog2Template : ITableTemplate
	{
		public string DisplayName => IoC.LanguageIsEnglish ? "List of Changes 2" : "Список пополнений 2";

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

			EditOperations.AddColumn(table, Conversions.FromMmToPixel(65));
			EditOperations.AddColumn(table, Conversions.FromMmToPixel(50));
			EditOperations.AddColumn(table, Conversions.FromMmToPixel(50));

			// Rows are inserted at index 0, so this first 15 mm row is pushed to the bottom. The
			// six 20 mm rows inserted after it sit above, which makes row 0 a 20 mm header.
			EditOperations.InsertRow(table, 0, Conversions.FromMmToPixel(15));
			EditOperations.InsertRow(table, 0, Conversions.FromMmToPixel(20));
			EditOperations.InsertRow(table, 0, Conversions.FromMmToPixel(20));
			EditOperations.InsertRow(table, 0, Conversions.FromMmToPixel(20));
			EditOperations.InsertRow(table, 0, Conversions.FromMmToPixel(20));
			EditOperations.InsertRow(table, 0, Conversions.FromMmToPixel(20));
			EditOperations.InsertRow(table, 0, Conversions.FromMmToPixel(20));

			EditOperations.UpdateCell(table, 0, 0, cell =>
				{
					cell.FontSize = Conversions.FromMmToPixel(5);
					cell.Italic = true;
					cell.Text = IoC.LanguageIsEnglish ? "Date" : "Дата пополнения";
				}
			);

			EditOperations.UpdateCell(table, 0, 1, cell =>
				{
					cell.FontSize = Conversions.FromMmToPixel(5);
					cell.Italic = true;
					cell.Text = IoC.LanguageIsEnglish ? "Ventilation Officer" : "Начальник ПУВ";
				}
			);

			EditOperations.UpdateCell(table, 0, 2, cell =>
				{
					cell.FontSize = Conversions.FromMmToPixel(5);
					cell.Italic = true;
					cell.Text = IoC.LanguageIsEnglish ? "Chief Engineer" : "Гл. инженер рудника";
				}
			);

			// Adding one to rowIndex skips the header, so rows 1 to 6 receive the fill-in line.
			for (int rowIndex = 0; rowIndex < 6; ++rowIndex)
			{
				EditOperations.UpdateCell(table, rowIndex + 1, 0,
					cell =>
					{
						cell.FontSize = Conversions.FromMmToPixel(5);
						cell.Italic = true;
						cell.Text =
							IoC.LanguageIsEnglish ?
								"_____________ 20___" :
								"\"____\" _________ 20___ г.";
					}
				);
			}
		}
	}
}
