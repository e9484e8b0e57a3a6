/*
 * Toggles the bottom border of the selected cell in the selected table by issuing a border command
 * with the Bottom flag flipped. It then refreshes the ribbon's border state and keeps the border
 * menu open.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Table
{
	internal class ChangeCellHasBottomBorderShellCommand : TableShellCommand
	{
		public static readonly Guid IdValue = new Guid("851dc296-b4ef-4e88-a73f-6e6d8a35ece2");

		public override Guid Id => IdValue;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Hide or display the bottom cell's border" : "Скрытие/отображение нижней границы у ячейки";

		public override void Execute(object args)
		{
			SceneTable selectedTable = SelectedTableTemplate;
			if (selectedTable == null)
			{
				return;
			}

			CellProperties selectedCell = selectedTable.SelectedCellProperties();
			if (selectedCell == null)
			{
				return;
			}

			//toggle has Bottom border
			SetTableCellBordersCommand command;
			// Only the Bottom flag changes and every other border flag of the cell is carried
			// over, so a cell with two borders including Bottom keeps the other one.
			if (selectedCell.Borders.HasFlag(CellBorders.Bottom))
			{
				//remove bottom border
				command = new SetTableCellBordersCommand(
						selectedTable.ParentNode,
						(selectedCell.Borders & (~CellBorders.Bottom))
					);
			}
			else
			{
				//add bottom border
				command = new SetTableCellBordersCommand(
						selectedTable.ParentNode,
						selectedCell.Borders | CellBorders.Bottom
					);
			}

			command.Execute();
			command.Register();
			// The refresh runs after the command so the ribbon shows the cell's new flags.
			TableRibbonTabVM.Default.RefreshSelectedCellBorders();

			//don't hide menu
			TableRibbonTabVM.Default.CellBorderMenuIsOpen = true;
			base.Execute(args);
		}

		public override bool CanBeAutoRepeated => false;
	}
}
