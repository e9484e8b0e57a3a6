/*
 * Rebuilds a given table node into a fixed title-block layout. It first strips every column and
 * row, then creates an eleven-by-eleven grid sized in millimetres. It merges cells through row and
 * column spans and fills the caption cells with text chosen by the interface language. Cells are
 * addressed as row, then column.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.Table
{
	class DrawingStandardTitleTemplate : ITableTemplate
	{
		public string DisplayName => IoC.LanguageIsEnglish ? "Sheet Title (GOST)" : "Основная надпись";

		public void Apply(INode table)
		{
			if (table == null)
			{
				throw new ArgumentNullException("table");
			}

			// Columns are removed first, then rows. Both loops re-read the count on each pass and
			// stop only once the table is empty.
			while (EditOperations.ColumnWidths(table).Count > 0)
			{
				EditOperations.RemoveColumn(table, 0);
			}
			while (EditOperations.RowHeights(table).Count > 0)
			{
				EditOperations.RemoveRow(table, 0);
			}

			//185x55 mm
			EditOperations.CreateTable(table,
				new double[] {
					Conversions.FromMmToPixel(5),
					Conversions.FromMmToPixel(5),
					Conversions.FromMmToPixel(5),
					Conversions.FromMmToPixel(5),
					Conversions.FromMmToPixel(5),
					Conversions.FromMmToPixel(5),
					Conversions.FromMmToPixel(5),
					Conversions.FromMmToPixel(5),
					Conversions.FromMmToPixel(5),
					Conversions.FromMmToPixel(5),
					Conversions.FromMmToPixel(5)
				},
				new double[] {
					Conversions.FromMmToPixel(10),
					Conversions.FromMmToPixel(10),
					Conversions.FromMmToPixel(10),
					Conversions.FromMmToPixel(10),
					Conversions.FromMmToPixel(15),
					Conversions.FromMmToPixel(10),
					Conversions.FromMmToPixel(70),
					Conversions.FromMmToPixel(15),
					Conversions.FromMmToPixel(5),
					Conversions.FromMmToPixel(10),
					Conversions.FromMmToPixel(20)
				}
		);

			// Rows 3 to 10 each get two merged cells two columns wide, one starting at column 0
			// and one at column 2. These form two wide fields per row across columns 0 to 3.
			for (int rowIndex = 3; rowIndex < 11; ++rowIndex)
			{
				EditOperations.UpdateCell(
					table, rowIndex, 0, cell => { cell.ColumnSpan = 2; }
				);
				EditOperations.UpdateCell(
					table, rowIndex, 2, cell => { cell.ColumnSpan = 2; }
				);
			}
			// The cell at row 0, column 6 spans columns 6 to 10 and, after the next call, rows 0
			// to 2, giving one block of three rows by five columns.
			EditOperations.UpdateCell(table, 0, 6, cell => { cell.ColumnSpan = 5; });

			EditOperations.UpdateCell(table, 0, 6, cell => { cell.RowSpan = 3; });
			// Column 6 is then split into two tall blocks, covering rows 3 to 7 and rows 8 to 10.
			EditOperations.UpdateCell(table, 3, 6, cell => { cell.RowSpan = 5; });
			EditOperations.UpdateCell(table, 8, 6, cell => { cell.RowSpan = 3; });

			EditOperations.UpdateCell(table, 4, 7, cell => { cell.RowSpan = 3; });

			// Cell (3,8) covers columns 8 and 9. Cell (4,8) covers rows 4 to 6 and columns 8 and
			// 9, next to (4,7) and (4,10), which also span rows 4 to 6.
			EditOperations.UpdateCell(table, 3, 8, cell => { cell.ColumnSpan = 2; });
			EditOperations.UpdateCell(table, 4, 8, cell => { cell.RowSpan = 3; });
			EditOperations.UpdateCell(table, 4, 8, cell => { cell.ColumnSpan = 2; });
			EditOperations.UpdateCell(table, 4, 10, cell => { cell.RowSpan = 3; });

			// Row 7 gets two cells two columns wide, at columns 7 to 8 and 9 to 10, which are
			// labelled below. Cell (8,7) then covers rows 8 to 10 across columns 7 to 10.
			EditOperations.UpdateCell(table, 7, 7, cell => { cell.ColumnSpan = 2; });
			EditOperations.UpdateCell(table, 7, 9, cell => { cell.ColumnSpan = 2; });
			EditOperations.UpdateCell(table, 8, 7, cell => { cell.RowSpan = 3; });
			EditOperations.UpdateCell(table, 8, 7, cell => { cell.ColumnSpan = 4; });

			// Row 2 carries the header captions for columns 0 to 5.
			EditOperations.UpdateCell(table, 2, 0, cell => { cell.Text = IoC.LanguageIsEnglish ? "Rev." : "Изм."; });
			EditOperations.UpdateCell(table, 2, 1, cell =>
			{
				// This caption cell has its left and right margins zeroed, unlike the other
				// captions.
				cell.LeftMargin = 0;
				cell.RightMargin = 0;

				cell.Text = IoC.LanguageIsEnglish ? "Ch.No" : "Кол. уч.";
			});

			EditOperations.UpdateCell(table, 2, 2, cell => { cell.Text = IoC.LanguageIsEnglish ? "Sheet" : "Лист"; });
			EditOperations.UpdateCell(table, 2, 3, cell => { cell.Text = IoC.LanguageIsEnglish ? "Doc.No" : "№ док."; });
			EditOperations.UpdateCell(table, 2, 4, cell => { cell.Text = IoC.LanguageIsEnglish ? "Signature" : "Подпись"; });
			EditOperations.UpdateCell(table, 2, 5, cell => { cell.Text = IoC.LanguageIsEnglish ? "Date" : "Дата"; });

			EditOperations.UpdateCell(table, 7, 7, cell => { cell.Text = IoC.LanguageIsEnglish ? "Sheet" : "Лист"; });
			EditOperations.UpdateCell(table, 7, 9, cell => { cell.Text = IoC.LanguageIsEnglish ? "Pages" : "Листов"; });
			EditOperations.UpdateCell(table, 3, 10, cell => { cell.Text = IoC.LanguageIsEnglish ? "Scale" : "Масштаб"; });

			// The captions in column 0 of rows 3 and 4 are left-aligned with a 1 mm left margin.
			// Through the loop above, each spans columns 0 and 1.
			EditOperations.UpdateCell(table, 3, 0, cell =>
			{
				cell.Text = IoC.LanguageIsEnglish ? "Designed By" : "Разработал";
				cell.LeftMargin = Conversions.FromMmToPixel(1);
				cell.HorizontalAlignment = CellHorizontalAlignment.Left;
			});
			EditOperations.UpdateCell(table, 4, 0, cell =>
			{
				cell.Text = IoC.LanguageIsEnglish ? "Checked By" : "Проверил";
				cell.LeftMargin = Conversions.FromMmToPixel(1);
				cell.HorizontalAlignment = CellHorizontalAlignment.Left;
			});
		}
	}
}
