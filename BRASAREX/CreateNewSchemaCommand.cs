/*
 * Shell command that asks the shell to create a new schema and registers Ctrl+N as its default
 * shortcut.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	internal class CreateNewSchemaCommand : ShellCommandBase
	{
		#region Класс состояния

		public static readonly Guid IdValue = new Guid("ad7dee1c-3430-499a-bae6-bfa0471d4a6e");
		public override Guid Id => IdValue;

		#endregion

		public override string DisplayName => !IoC.LanguageIsEnglish ? "Создание новой схемы" : "Create a new schema";
		public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

		public override void Execute(object args)
		{
			IoC.Shell.CreateNewSchema();
			base.Execute(args);
		}

		public override bool CanBeAutoRepeated => false;

        /// <summary>
        /// The single shortcut carries this command's IdValue so the key press maps back to this
        /// command. HasControlModifier turns the plain N key into Ctrl+N.
        /// </summary>
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue, 
                FirstKey = Key.N,
                HasControlModifier = true
            };
        }
    }
}
