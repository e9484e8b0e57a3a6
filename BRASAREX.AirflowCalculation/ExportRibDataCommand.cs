/*
 * Shell command that shows the shared export form as a modal dialog owned by the shell's dialog
 * owner, then calls the base Execute. It cannot be auto-repeated and offers the key sequence C, E
 * by default.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemaEditor;
using System.Windows.Input;

namespace BRASAREX.AirflowCalculation
{
	internal class ExportRibDataCommand: ShellCommandBase
	{
		public static readonly Guid IdValue = new Guid("2c785b09-8ad4-4aa2-8510-0d0becc34386");

		public override Guid Id
		{
			get { return IdValue; }
		}

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Export data to Excel" : "Экспорт данных в Excel"; }
		}

		public override string CategoryName
		{
			get { return IoC.Language.Text(CommonUITextModule.VentilationId); }
		}

		public override void Execute(object args)
		{
			// The owner is assigned before ShowDialog, which blocks, so base.Execute runs only
			// once the dialog closes.
			ExportRibDataForm.Default.Owner = IoC.Shell.OwnerForDialogs;
			ExportRibDataForm.Default.ShowDialog();

			base.Execute(args);
		}

		public override bool CanBeAutoRepeated
		{
			get { return false; }
		}

		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			yield return new KeyboardShortcut
			{
				ShellCommandId = IdValue,
				FirstKey = Key.C,
				SecondKey = Key.E
			};
		}
	}
}
