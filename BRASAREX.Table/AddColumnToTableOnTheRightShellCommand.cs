/*
 * Inserts a column to the right of the selected cell of the selected table, then runs and
 * registers the edit as a command before the base class finishes.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Table
{
	internal class AddColumnToTableOnTheRightShellCommand : TableShellCommand
	{
		public static readonly Guid IdValue = new Guid("a2608cf4-d7bd-4017-9856-50559438e65e");

		public override Guid Id => IdValue;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Insert a new column on the right" : "Добавление столбца справа";

		public override void Execute(object args)
		{
			SceneTable selectedTable = SelectedTableTemplate;
			if (selectedTable == null)
			{
				return;
			}

			int insertionColumnIndex = 0;
			// With no selected cell the index equals the column count, which places the new column
			// after the last one. A cell in column 2 gives index 3, directly to its right.
			if (selectedTable.SelectedCellColumnIndex == null)
			{
				insertionColumnIndex = EditOperations.ColumnWidths(selectedTable.ParentNode).Count;
			}
			else
			{
				insertionColumnIndex = selectedTable.SelectedCellColumnIndex.Value + 1;
			}
			var command = new AddColumnToTableCommand(
				selectedTable.ParentNode,
				insertionColumnIndex
			);
			command.Execute();
			command.Register();
			base.Execute(args);
		}

		public override bool CanBeAutoRepeated => false;
	}
}
