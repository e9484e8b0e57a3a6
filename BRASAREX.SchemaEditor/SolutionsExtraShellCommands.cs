using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>Команда показа панели со свойствами (для выделенного объекта)</summary>
	internal class EditSelectedObjectShellCommand : ShellCommandBase
	{
		/// <summary>Идентификатор команды</summary>
		public static readonly Guid IdValue = new Guid("f64ba287-ec60-4cd7-8fce-577d7f7ac9db");

		/// <summary>Идентификатор команды</summary>
		public override Guid Id => IdValue;

		/// <summary>Отображаемое имя команды</summary>
		public override string DisplayName =>
			IoC.LanguageIsEnglish ? @"Edit the selected objects" : @"Отображение панели со свойствами";

		/// <summary>Имя категории, к которой принадлежит команда</summary>
		public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

		/// <summary>Возможность выполнения команды</summary>
		/// <param name="args">Аргументы команды</param>
		/// <returns>Признак возможности выполнения</returns>
		public override bool CanExecute(object args) => IoC.Scene.LastSelected != null;

		/// <summary>Выполнение команды</summary>
		/// <param name="args">Аргументы команды</param>
		public override void Execute(object args)
		{
			// Execute repeats the CanExecute check, because it can be invoked without it; with no
			// selection nothing happens.
			if (IoC.Scene.LastSelected == null)
				return;
			RibbonEditTabVM.Default.TurnEditModeOn();
			IoC.Shell.PanelContainerIsVisible = true;
			IoC.Shell.PanelContainer.SetCurrentPanel(PropertiesPanel.IdValue);
			base.Execute(args);
		}

		/// <summary>Признак автоматически повторяемой команды</summary>
		/// <remarks>Это требуется в случае, если горячая клавиша задейтствуется при вводе символов в текстовое поле</remarks>
		public override bool CanBeAutoRepeated => false;

		/// <summary>Назначенные по умолчанию клавиатурные сокращения</summary>
		/// <returns>Перечисление</returns>
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			yield return new KeyboardShortcut {ShellCommandId = IdValue, FirstKey = Key.O, SecondKey = Key.O};
		}
	} // class EditSelectedObjectShellCommand

	/// <summary>Команда перевода редактора в режим редактирования</summary>
	internal class EnableEditModeShellCommand : ShellCommandBase
	{
		/// <summary>
		/// When true, the scene display edit mode is also enabled, not just the ribbon edit mode.
		/// </summary>
		private readonly bool _turnOffMilestones;

		/// <summary>Идентификатор команды</summary>
		public static readonly Guid IdValue = new Guid("b36d77b8-dad9-4687-8970-6bda83dbe3db");

		/// <summary>Идентификатор команды</summary>
		public override Guid Id => IdValue;

		/// <summary>Отображаемое имя команды</summary>
		public override string DisplayName => IoC.LanguageIsEnglish
			? @"Enable the edit mode"
			: @"Включение режима редактирования";

		/// <summary>Имя категории, к которой принадлежит команда</summary>
		public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

		/// <summary>Конструктор</summary>
		public EnableEditModeShellCommand(bool turnOffMilestones = false)
		{
			_turnOffMilestones = turnOffMilestones;
		}

		/// <summary>Выполнение команды</summary>
		/// <param name="args">Аргументы команды</param>
		public override void Execute(object args)
		{
			if (_turnOffMilestones)
				IoC.Scene.EnabledDisplayEditMode();
			RibbonEditTabVM.Default.TurnEditModeOn();
			base.Execute(args);
		}

		/// <summary>Признак автоматически повторяемой команды</summary>
		/// <remarks>Это требуется в случае, если горячая клавиша задейтствуется при вводе символов в текстовое поле</remarks>
		public override bool CanBeAutoRepeated => false;

		/// <summary>Назначенные по умолчанию клавиатурные сокращения</summary>
		/// <returns>Перечисление</returns>
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			// F6 and Space both switch to edit mode.
			yield return new KeyboardShortcut {FirstKey = Key.F6, ShellCommandId = IdValue};
			yield return new KeyboardShortcut {FirstKey = Key.Space, ShellCommandId = IdValue};
		}
	}

	/// <summary>Команда очистки выделения</summary>
	internal class ClearSelectionShellCommand : ShellCommandBase
	{
		/// <summary>Идентификатор команды</summary>
		public static readonly Guid IdValue = new Guid("a04cca54-7d01-4614-b9fb-57beb7369ae9");

		/// <summary>Идентификатор команды</summary>
		public override Guid Id => IdValue;

		/// <summary>Отображаемое имя команды</summary>
		public override string DisplayName => IoC.LanguageIsEnglish
			? @"Clear selection"
			: @"Очистка выделения";

		/// <summary>Имя категории, к которой принадлежит команда</summary>
		public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

		/// <summary>Выполнение команды</summary>
		/// <param name="args">Аргументы команды</param>
		public override void Execute(object args)
		{
			// Display edit mode and ribbon edit mode are enabled before the selection is cleared,
			// so Escape also leaves any other display mode.
			IoC.Scene.EnabledDisplayEditMode();
			RibbonEditTabVM.Default.TurnEditModeOn();
			// Clearing the selection is registered as a command, so it can be undone.
			new ClearSelectionCommand().Execute().Register();
			base.Execute(args);
		}

		/// <summary>Признак автоматически повторяемой команды</summary>
		/// <remarks>Это требуется в случае, если горячая клавиша задейтствуется при вводе символов в текстовое поле</remarks>
		public override bool CanBeAutoRepeated => false;
		
		/// <summary>Назначенные по умолчанию клавиатурные сокращения</summary>
		/// <returns>Перечисление</returns>
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			yield return new KeyboardShortcut{FirstKey = Key.Escape, ShellCommandId = IdValue};
		}
	} // class ClearSelectionShellCommand
}
