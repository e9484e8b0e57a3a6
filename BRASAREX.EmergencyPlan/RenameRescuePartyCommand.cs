/*
 * Undoable command that renames a rescue party. It stores the old name on execute for Undo, and
 * after each change asks the ribbon view model, when one exists, to repopulate its modes.
 */
using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	internal class RenameRescuePartyCommand : SceneCommandBase
	{
		private string _initialName;
		private string _newName;

		public RenameRescuePartyCommand(RescueParty rescueParty, string newName)
		{
			if (rescueParty is null)
				throw new ArgumentNullException("rescueParty");
			// Empty names are rejected as well as null.
			if (string.IsNullOrEmpty(newName))
				throw new ArgumentNullException("newName");

			RescueParty = rescueParty;
			_newName = newName;
		}

		public RescueParty RescueParty { get; private set; }

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
					return "Переименование отряда спасателей";
				else
					return "Renaming the rescue party";
			}
		}

		protected override bool ExecuteInternal()
		{
			// Renaming to the current name returns false and leaves _initialName unset.
			if (RescueParty.DisplayName == _newName)
				return false;

			_initialName = RescueParty.DisplayName;
			RescueParty.DisplayName = _newName;

			if (RibbonBrasarexTabVM.Default is not null)
				RibbonBrasarexTabVM.Default.PopulateModes();
			return true;
		}

		protected override void UndoInternal()
		{
			RescueParty.DisplayName = _initialName;

			if (RibbonBrasarexTabVM.Default is not null)
				RibbonBrasarexTabVM.Default.PopulateModes();
		}
	}
}
