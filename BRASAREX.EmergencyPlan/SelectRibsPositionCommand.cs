/*
 * Adds the selected ribs to a position's location. The user picks a Position or PositionCopy node
 * in the scene. Once it is picked, one AddPositionRibCommand per selected rib is added to a single
 * container command that is executed and registered. Unlike the rescue-route command, it opens no
 * dialog. The command is enabled only while at least one rib is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX.EmergencyPlan
{
	class SelectRibsPositionCommand : ShellCommandBase
	{
		public static readonly Guid IdValue = new Guid("9d1549df-7162-4c4d-bd9b-ae1784ef6a26");

		public override Guid Id => IdValue;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Add airways to the hazard's location" : "Добавление выработок к месту действия позиции";

		public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

		private IEnumerable<IRib> SelectedRibs => IoC.Scene.SelectedObjects.OfType<IRib>();
		
		public override bool CanExecute(object args)
		{
			return SelectedRibs.Any();
		}

		public override void Execute(object args)
		{
			// Copied now, so the ribs used are the ones selected when the command started.
			var selectedRibs = SelectedRibs.ToList();

			var selectAlgorithm = new SelectNodeAlgorithm
			{
				// ReSharper disable once MergeConditionalExpression
				NodeSelector = node => node.ItemCode == Position.CodeValue || node.ItemCode == PositionCopy.CodeValue,
			};

			// Ignored on cancel or when no node was picked.
			selectAlgorithm.FinishedOrCancelled += (o, e) =>
			{
				if (selectAlgorithm.IsCancelled)
					return;

				var selectedObject = selectAlgorithm.SelectedNode;
				if (selectedObject == null)
					return;

				var commandContainer = new ContainerCommand((string)null);
				for (int i = 0; i < selectedRibs.Count; ++i)
					commandContainer.Add(new AddPositionRibCommand(selectedObject, selectedRibs[i]));
				commandContainer.Execute().Register();
			};

			// Starts the interactive pick; the handler above does the rest.
			IoC.Algorithm.Current = selectAlgorithm;
			base.Execute(args);
		}

		public override bool CanBeAutoRepeated => true;

		/// <summary>
		/// Offers two shortcuts: F3 alone, or P followed by Z.
		/// </summary>
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			//Так сделано для поддержки сочетаний с раскладкой en-US
			yield return new KeyboardShortcut
			{
				FirstKey = System.Windows.Input.Key.F3,
				ShellCommandId = IdValue
			};

			yield return new KeyboardShortcut
			{
				FirstKey = System.Windows.Input.Key.P,
				SecondKey = System.Windows.Input.Key.Z,
				ShellCommandId = IdValue
			};
		}
	}
}
