/*
 * Adds the selected airways to a position's reserve escapeway. Execute starts a node pick limited
 * to position nodes. When a node is picked, each airway gets an escapeway command marked as
 * reserve. The work runs in the pick's callback, after Execute has returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX.EmergencyPlan
{
	class SelectReserveEscapewaysPositionCommand : ShellCommandBase
	{
		public static readonly Guid IdValue = new Guid("83fbd73e-7432-4009-ab34-937785786cfc");

		public override Guid Id => IdValue;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Add airways to the hazard's reserve escapeway" : "Добавление выработок к запасному эвакуационному выходу позиции";

		public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

		private IEnumerable<IRib> SelectedRibs => IoC.Scene.SelectedObjects.OfType<IRib>();

		/// <summary>
		/// The command is enabled only while at least one airway is selected in the scene.
		/// </summary>
		public override bool CanExecute(object args)
		{
			return SelectedRibs.Any();
		}

		public override void Execute(object args)
		{
			// The selection is taken before the node pick can change it.
			var selectedRibs = SelectedRibs.ToList();

			var selectAlgorithm = new SelectNodeAlgorithm
			{
				// ReSharper disable once MergeConditionalExpression
				NodeSelector = node => node.ItemCode == Position.CodeValue || node.ItemCode == PositionCopy.CodeValue,
			};

			selectAlgorithm.FinishedOrCancelled += (o, e) =>
			{
				// A cancelled pick, or one that ends with no node, adds nothing and registers no
				// command.
				if (selectAlgorithm.IsCancelled)
					return;

				var selectedObject = selectAlgorithm.SelectedNode;
				if (selectedObject == null)
					return;

				// One container covers all the selected airways, so they are registered as a
				// single entry.
				var commandContainer = new ContainerCommand((string)null);
				for (int i = 0; i < selectedRibs.Count; ++i)
					commandContainer.Add(new AddEscapewayCommand(selectedObject, selectedRibs[i])
					{
						ReserveEscapeway = true
					});
				commandContainer.Execute().Register();
			};

			// Setting the current algorithm starts the node pick, and the handler above runs only
			// when it finishes or is cancelled.
			IoC.Algorithm.Current = selectAlgorithm;
			base.Execute(args);
		}

		public override bool CanBeAutoRepeated => true;
	}
}
