/*
 * Shell command that assigns a design resistance to each selected bulkhead. It filters the scene
 * selection down to rib items whose template enables the bulkhead property and computes each one's
 * resistance. It then wraps the assignments into one container command, which it executes and
 * registers. The command is enabled only while at least one bulkhead is selected, and its default
 * chord is O then R.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.VentSurvey
{
	internal class SetBulkheadProjectResistanceCommand : ShellCommandBase
	{
		#region Constructors and Destructors

		public static readonly Guid IdValue = new Guid("0593a1ba-d48f-46af-a85e-f85003d96f85");

		#endregion

		#region Overrides of SceneCommandBase
		public override Guid Id => IdValue;

		/// <inheritdoc />
		public override string DisplayName => IoC.LanguageIsEnglish ? "Select the equipment's resistance defined by design" : "Подбор проектного аэродинамического сопротивления у перемычки";

		/// <inheritdoc />
		public override string CategoryName  => IoC.Language.Text(CommonUITextModule.VentilationId);
		/// <summary>
		/// Evaluated on every access, so CanExecute and Execute each read the current selection.
		/// The type check before Cast keeps non-rib objects from throwing.
		/// </summary>
		private IEnumerable<IRibItem> SelectedBulkheads => IoC.Scene
			.SelectedObjects
			.Where(o => o is IRibItem)
			.Cast<IRibItem>()
			.Where(i =>i.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty));

		#region Overrides of ShellCommandBase

		/// <summary>
		/// Returns false when nothing, or nothing but non-bulkheads, is selected.
		/// </summary>
		public override bool CanExecute(object args)
		{
			return SelectedBulkheads.Any();
		}

		#endregion
		public override void Execute(object args)
		{
			var container = new ContainerCommand();
			// ToList takes a snapshot of the filtered selection before any command is created.
			SelectedBulkheads.ToList().ForEach(bulkhead =>
			                                   {
				                                   var resistance = bulkhead.CalculateBulkheadVentSurveyR();
				                                   var command = new BulkheadRSelectionCommand(bulkhead, resistance);
				                                   container.Add(command);
			                                   });
			// All per-bulkhead commands execute through the container, and then the container
			// alone is registered, as one command.
			container.Execute();
			container.Register();

			base.Execute(args);
		}
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			yield return	new KeyboardShortcut { ShellCommandId = IdValue, FirstKey = Key.O, SecondKey = Key.R };
		}
		
		public override bool CanBeAutoRepeated => false;

		#endregion
	}
}
