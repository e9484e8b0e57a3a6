/*
 * Shell command that opens the options form modally and binds F2 as its default shortcut.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	internal class OpenMainPropertiesWindowCommand : ShellCommandBase
	{
		#region Класс состояния

		public static readonly Guid IdValue = new Guid("c5a479a7-b0d7-4557-b127-2caac0b434a0");
		public override Guid Id => IdValue;

		#endregion

		public override string DisplayName => !IoC.LanguageIsEnglish ? "Открытие окна с настройками" : "Edit the options";

		public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

		public override void Execute(object args)
		{
			// The form is created and shown in a single expression with no reference kept.
			// ShowDialog's result is ignored, so base.Execute runs whether the user confirmed or
			// cancelled.
			new OptionsForm
			{
				Owner = IoC.Shell.OwnerForDialogs
			}.ShowDialog();
			base.Execute(args);
		}

		public override bool CanBeAutoRepeated => false;

        /// <summary>
        /// Plain F2: no modifier flag is set.
        /// </summary>
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue, 
                FirstKey = Key.F2
            };
        }
    }
}
