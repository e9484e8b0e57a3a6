/*
 * Shows the shared auto-numbering dialog and, unless it is cancelled, runs a numbering task with
 * the category, continue flag and start number chosen there. After the task it calls the base
 * Execute. The command cannot be auto-repeated and offers one default shortcut of R then A.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Команда "Автонумерация выработок".
	/// </summary>
	class SetRibNumbersShellCommand : ShellCommandBase
	{
		public override Guid Id
		{
			get
			{
				return IdValue;
			}
		}


		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Автонумерация выработок";
				}
				else
				{
					return "Number the airways";
				}
			}
		}


		public override string CategoryName
		{
			get
			{
				return IoC.Language.Text(CommonUITextModule.HomeId);
			}
		}


		public override void Execute(object args)
		{
			// The owner is set before the modal ShowDialog, so the dialog opens over the shell's
			// chosen window.
			SetRibNumbersForm.Default.Owner = IoC.Shell.OwnerForDialogs;
			SetRibNumbersForm.Default.ShowDialog();

			// A cancelled dialog returns before the task and before base.Execute, so nothing runs.
			if (SetRibNumbersForm.Default.OperationIsCancelled)
			{
				return;
			}

			SetRibNumbersTask setRibNumbersTask = new SetRibNumbersTask()
			{
				Category = SetRibNumbersForm.Default.RibCategory,
				ContinueNumbering = SetRibNumbersForm.Default.ContinueNumbering,
				StartNumber = SetRibNumbersForm.Default.StartNumber,
			};
			setRibNumbersTask.Run();

			// The base Execute is reached only after the numbering task has run.
			base.Execute(args);
		}


		public override bool CanBeAutoRepeated
		{
			get { return false; }
		}


		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			yield return new KeyboardShortcut()
			{
				ShellCommandId = IdValue,
				FirstKey = Key.R,
				SecondKey = Key.A,
			};
		}


		/// <summary>
		/// Both Id and the default shortcut use this value, which ties the shortcut to this
		/// command.
		/// </summary>
		public static readonly Guid IdValue = new Guid("28cf5d34-5bcf-4ba0-a07d-114261f2ee09");
	}
}
