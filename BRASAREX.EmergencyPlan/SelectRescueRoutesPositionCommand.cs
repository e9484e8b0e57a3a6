/*
 * Adds the selected ribs to a position's rescue route for a rescue party the user chooses. A
 * dialog asks for the party, then the user picks a Position or PositionCopy node in the scene. The
 * picked node then gets one AddRescueRouteCommand per rib, grouped in a single container command
 * that is executed and registered. The command is enabled only while at least one rib is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX.EmergencyPlan
{
	class SelectRescueRoutesPositionCommand : ShellCommandBase
	{
		public static readonly Guid IdValue = new Guid("461e4e43-d86d-432d-a229-ff0760fa229a");

		public override Guid Id => IdValue;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Add airways to the hazard's rescue route" : "Добавление выработок к пути подхода позиции";

		public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

		private IEnumerable<IRib> SelectedRibs => IoC.Scene.SelectedObjects.OfType<IRib>();

		public override bool CanExecute(object args)
		{
			return SelectedRibs.Any();
		}

		public override void Execute(object args)
		{
			// Copied now, so the ribs used are the ones selected when the command started, not at
			// node-picking time.
			var selectedRibs = SelectedRibs.ToList();

			var form = new RescuePartyForm()
			{
				Owner = IoC.Shell.OwnerForDialogs
			};

			// If the dialog is cancelled or no party is chosen, node selection never starts.
			if (form.ShowDialog() != true ||
			    form.RescueParty == null)
				return;

			var selectAlgorithm = new SelectNodeAlgorithm
			{
				// ReSharper disable once MergeConditionalExpression
				NodeSelector = node => node.ItemCode == Position.CodeValue || node.ItemCode == PositionCopy.CodeValue,
			};

			// Does nothing when selection is cancelled or no node was picked.
			selectAlgorithm.FinishedOrCancelled += (o, e) =>
			{
				if (selectAlgorithm.IsCancelled)
					return;

				var selectedObject = selectAlgorithm.SelectedNode;
				if (selectedObject == null)
					return;

				var commandContainer = new ContainerCommand((string)null);
				for (int i = 0; i < selectedRibs.Count; ++i)
					commandContainer.Add(new AddRescueRouteCommand(selectedObject, selectedRibs[i], form.RescueParty.Id));
				commandContainer.Execute().Register();
			};

			// Making the algorithm current starts the interactive node pick; the handler above
			// finishes the work.
			IoC.Algorithm.Current = selectAlgorithm;
			base.Execute(args);
		}

		public override bool CanBeAutoRepeated => true;

		/// <summary>
		/// Two-key shortcut: P followed by W.
		/// </summary>
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			//Так сделано для поддержки сочетаний с раскладкой en-US
			yield return new KeyboardShortcut
			{
				ShellCommandId = IdValue,
				FirstKey = System.Windows.Input.Key.P,
				SecondKey = System.Windows.Input.Key.W
			};
		}
	}
}
