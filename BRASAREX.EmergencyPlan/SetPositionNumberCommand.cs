/*
 * Undoable command that sets a position node's name to a new number and keeps the previous name in
 * OldNumber for Undo. Both directions raise a visual-object change for the node and re-render it.
 */
using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	internal class SetPositionNumberCommand : SceneCommandBase
	{
		public SetPositionNumberCommand(INode position, string newNumber)
		{
			Position = position ?? throw new ArgumentNullException("position");
			NewNumber = newNumber ?? throw new ArgumentNullException("newNumber");
		}

		public INode Position { get; private set; }

		public string NewNumber { get; private set; }

		public string OldNumber { get; private set; }

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
					return "Задание номеров позиций";
				else
					return "Numbering the positions";
			}
		}

		protected override bool ExecuteInternal()
		{
			// Read on every execute with no equality check, so setting an unchanged number still
			// returns true.
			OldNumber = PositionProperties.Name(Position);
			PositionProperties.SetName(Position, NewNumber);

			IoC.Scene.RaiseVisualObjectChanged(Position);

			Position.Render();
			return true;
		}

		protected override void UndoInternal()
		{
			PositionProperties.SetName(Position, OldNumber);
			IoC.Scene.RaiseVisualObjectChanged(Position);
			Position.Render();
		}
	}
}
