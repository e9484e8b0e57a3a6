/*
 * Rebuilds a given table node as a change log. After removing every column and row it adds six
 * columns and eight 5 mm rows. Rows 6 and 7 become a two-row header, and rows 0 to 5 are numbered
 * 1 to 6 in column 0. Captions follow the interface language.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.Table
{
	class SchemaChangeLog1Template : ITableTemplate
	{
		public string DisplayName => IoC.LanguageIsEnglish ? "List of Changes 1" : "Список пополнений 1";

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

			EditOperations.AddColumn(table, Conversions.FromMmToPixel(10));
			EditOperations.AddColumn(table, Conversions.FromMmToPixel(20));
			EditOperations.AddColumn(table, Conversions.FromMmToPixel(45));
			EditOperations.AddColumn(table, Conversions.FromMmToPixel(32.5));
			EditOperations.AddColumn(table, Conversions.FromMmToPixel(45));
			EditOperations.AddColumn(table, Conversions.FromMmToPixel(32.5));

			// Each row is inserted at index 0, so the rows stack upward. Because all eight have
			// the same height, the order has no effect on the result.
			for (int rowIndex = 0; rowIndex < 8; ++rowIndex)
			{
				EditOperations.InsertRow(table, 0, Conversions.FromMmToPixel(5));
			}

			EditOperations.UpdateCell(table, 6, 0, cell =>
				{
					cell.RowSpan = 2;
					cell.Text = IoC.LanguageIsEnglish ? "No." : "№№\nп/п";
				}
			);
			// Rows 5 down to 0 get the numbers 6 down to 1 in column 0, above header rows 6 and 7.
			for (int rowIndex = 5; rowIndex >= 0; --rowIndex)
			{
				EditOperations.UpdateCell(table, rowIndex, 0, cell => { cell.Text = (rowIndex + 1).ToString(); });
			}
			EditOperations.UpdateCell(table, 6, 1, cell =>
				{
					cell.RowSpan = 2;
					cell.Text = IoC.LanguageIsEnglish ? "Date" : "Дата\nпополнения";
				}
			);

			EditOperations.UpdateCell(table, 6, 2, cell => { cell.Text = IoC.LanguageIsEnglish ? "Surname" : "Фамилия"; }
			);
			EditOperations.UpdateCell(table, 6, 3, cell => { cell.Text = IoC.LanguageIsEnglish ? "Signature" : "Подпись"; }
			);
			// In row 7, one left-aligned label spans columns 2 and 3 under the Surname and
			// Signature captions. The same pattern repeats at columns 4 and 5.
			EditOperations.UpdateCell(table, 7, 2, cell =>
				{
					cell.HorizontalAlignment = CellHorizontalAlignment.Left;
					cell.ColumnSpan = 2;
					cell.Text = IoC.LanguageIsEnglish ? "Changed By" : "Пополнил";
				}
			);

			EditOperations.UpdateCell(table, 6, 4, cell => { cell.Text = IoC.LanguageIsEnglish ? "Surname" : "Фамилия"; }
			);
			EditOperations.UpdateCell(table, 6, 5, cell => { cell.Text = IoC.LanguageIsEnglish ? "Signature" : "Подпись"; }
			);

			EditOperations.UpdateCell(table, 7, 4, cell =>
				{
					cell.HorizontalAlignment = CellHorizontalAlignment.Left;
					cell.ColumnSpan = 2;
					cell.Text = IoC.LanguageIsEnglish ? "Checked By" : "Проверил";
				}
			);
		}
	}
}
