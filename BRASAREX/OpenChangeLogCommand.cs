/*
 * Shell command that opens the change-log window modally over the shell's dialog owner and calls
 * the base Execute once the window closes.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	internal class OpenChangeLogCommand : ShellCommandBase
	{
		#region Класс состояния
		
		public static readonly Guid IdValue = new Guid("d0e923c2-f508-45ad-9934-0e5cc7141696");
		public override Guid Id => IdValue;

		#endregion

		public override string DisplayName =>
		    !IoC.LanguageIsEnglish ? "Открытие окна \"Что нового\"" : "Open the \"What's new\" window";

		public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

		public override void Execute(object args)
		{
			PresentChangeLog();
			base.Execute(args);
		}
		private static void PresentChangeLog()
		{
			var window = new ChangeLogWindow
			{
				Owner = IoC.Shell.OwnerForDialogs
			}
			;
			// ShowDialog blocks until the user dismisses the window, so base.Execute always runs
			// after that.
			window.ShowDialog();
		}

		public override bool CanBeAutoRepeated => false;
	}
}
