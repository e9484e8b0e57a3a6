/*
 * Inserts a column to the left of the selected cell of the selected table, then runs and registers
 * the edit as a command before the base class finishes.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Table
{
	internal class AddColumnToTableOnTheLeftShellCommand : TableShellCommand
	{
		public static readonly Guid IdValue = new Guid("17babaf2-36e1-44e4-8db7-e42eefc2756c");

		public override Guid Id => IdValue;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Insert a new column on the left" : "Добавление столбца слева";

		public override void Execute(object args)
		{
			SceneTable selectedTable = SelectedTableTemplate;
			if (selectedTable == null)
			{
				return;
			}

			// With no selected cell the index falls back to 0, so the column goes in before every
			// existing column.
			int insertionColumnIndex = selectedTable.SelectedCellColumnIndex ?? 0;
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
