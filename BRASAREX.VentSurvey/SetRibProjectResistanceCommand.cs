using System;
using System.Collections.Generic;
using System.Linq;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	/// <summary>
	/// Selects a design resistance for each selected airway as a single undoable group. Available
	/// only while at least one airway is selected.
	/// </summary>
	internal class SetRibProjectResistanceCommand : ShellCommandBase
	{
		public static readonly Guid IdValue = new Guid("ed4d48d1-25b6-4d8f-9efa-5c9a4cf981d3");

		public override Guid Id => IdValue;

		/// <inheritdoc />
		public override string DisplayName => IoC.LanguageIsEnglish ? "Select the airway's resistance defined by design" : "Подбор проектного аэродинамического сопротивления выработки";

		/// <inheritdoc />
		public override string CategoryName  => IoC.Language.Text(CommonUITextModule.VentilationId);

		private IEnumerable<IRib> SelectedRibs => IoC.Scene.SelectedObjects.OfType<IRib>();

		public override bool CanExecute(object args)
		{
			return SelectedRibs.Any();
		}

		public override void Execute(object args)
		{
			var container = new ContainerCommand();
			SelectedRibs.ToList().ForEach(rib => container.Add(new RibRSelectionCommand(rib)));
			container.Execute();
			container.Register();

			base.Execute(args);
		}

		public override bool CanBeAutoRepeated => false;
	}
}
