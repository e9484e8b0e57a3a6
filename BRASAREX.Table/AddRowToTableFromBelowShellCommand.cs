/*
 * Inserts a row below the selected cell of the selected table, then runs and registers the edit as
 * a command before the base class finishes.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Table
{
	internal class AddRowToTableFromBelowShellCommand : TableShellCommand
	{
		public static readonly Guid IdValue = new Guid("975f7a6b-6941-4e9a-a3a5-224d798277cc");

		public override Guid Id => IdValue;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Insert a new row below" : "Добавление строки снизу";

		public override void Execute(object args)
		{
			SceneTable selectedTable = SelectedTableTemplate;
			if (selectedTable == null)
			{
				return;
			}

			int insertionRowIndex = 0;
			// With no selected cell the row count is used, so the row is appended after the last
			// one. A cell in row 4 gives index 5, directly beneath it.
			if (selectedTable.SelectedCellRowIndex == null)
			{
				insertionRowIndex = EditOperations.RowHeights(selectedTable.ParentNode).Count;
			}
			else
			{
				insertionRowIndex = selectedTable.SelectedCellRowIndex.Value + 1;
			}

			var command = new AddRowToTableCommand(selectedTable.ParentNode, insertionRowIndex);
			command.Execute();
			command.Register();
			base.Execute(args);
		}

		public override bool CanBeAutoRepeated => false;
	}
}
