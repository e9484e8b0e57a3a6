/*
 * Shows the change-log entry for the running program version only once. It compares the version
 * recorded in ShellOptions with ChangeLogService's version, opens VersionChangesWindow for that
 * version's entry, and then records the version so later runs skip it.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	internal class OpenVersionChangesCommand : ShellCommandBase
	{
		#region Класс состояния

		public static readonly Guid IdValue = new Guid("317307dd-d82b-4530-96a8-4e53f9e42703");
		public override Guid Id => IdValue;

		#endregion

		public override string DisplayName => !IoC.LanguageIsEnglish
		    ? "Открытие окна \"Что нового\" в текущей версии"
		    : "Open the \"What's new\" window in current version";

		public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

		public override void Execute(object args)
		{
			string settingsVersion = ShellOptions.Default.ChangeLogVersion;
			string programVersion = ChangeLogService.Default.Version;
			var changes = ChangeLogService.Default.ChangeLogs;
			// With stored A and program B, the window shows once and B is stored; on the next run
			// B equals B and the command returns. If there is no entry for B, nothing is stored,
			// so the check repeats on every run.
			if (programVersion == settingsVersion)
				return;
			if (!changes.ContainsKey(programVersion))
				return;
			PresentChangeLog(changes[programVersion]);
			ShellOptions.Default.ChangeLogVersion = programVersion;
			base.Execute(args);
		}

		private static void PresentChangeLog(ChangeLog changeLog)
		{
			var window = new VersionChangesWindow(changeLog)
			{
				Owner = IoC.Shell.OwnerForDialogs
		    }
			;
			window.ShowDialog();
		}

		public override bool CanBeAutoRepeated => false;
	}
}
