/*
 * Inserts a row above the selected cell of the selected table, then runs and registers the edit as
 * a command before the base class finishes.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Table
{
	internal class AddRowToTableFromAboveShellCommand : TableShellCommand
	{
		public static readonly Guid IdValue = new Guid("795a43fd-b081-4a9d-ad03-9fa08994b3a5");

		public override Guid Id => IdValue;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Insert a new row above" : "Добавление строки сверху";

		public override void Execute(object args)
		{
			SceneTable selectedTable = SelectedTableTemplate;
			if (selectedTable == null)
			{
				return;
			}

			// The index stays 0 when no cell is selected, so the new row goes on top. Otherwise it
			// takes the selected row's own index.
			int insertionRowIndex = 0;
			if (selectedTable.SelectedCellRowIndex != null)
			{
				insertionRowIndex = selectedTable.SelectedCellRowIndex.Value;
			}
			var command = new AddRowToTableCommand(selectedTable.ParentNode, insertionRowIndex);
			command.Execute();
			command.Register();
			base.Execute(args);
		}

		public override bool CanBeAutoRepeated => false;
	}
}
