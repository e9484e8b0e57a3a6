/*
 * Shell command that opens the UI language form modally, owned by the shell's dialog owner.
 * Because ShowDialog blocks, the base Execute runs only after the form is closed.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	/// <summary>
	/// Переводит интерфейс на указанный язык
	/// </summary>
	internal class ChangeUILanguageShellCommand : ShellCommandBase
	{
		#region Класс состояния

		public static readonly Guid IdValue = new Guid("9dde4e4a-d1b9-480c-bf7a-fb3cca681732");
		public override Guid Id => IdValue;

		#endregion

		public override string DisplayName => !IoC.LanguageIsEnglish ? "Сменить язык интерфейса" : "Change the interface language";

		/// <summary>
		/// Listed under the common category text, like the other general shell commands.
		/// </summary>
		public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

		public override void Execute(object args)
		{
			var form = new UILanguagesForm
			{
				Owner = IoC.Shell.OwnerForDialogs
			};
			form.ShowDialog();
			base.Execute(args);
		}

		public override bool CanBeAutoRepeated => false;
	}
}
