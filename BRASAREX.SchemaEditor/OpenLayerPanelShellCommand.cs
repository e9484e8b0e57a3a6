using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>Команда открытия панели со списком слоев на схеме</summary>
	internal class OpenLayerPanelShellCommand : ShellCommandBase
	{
		/// <summary>Идентификатор команды</summary>
		public static readonly Guid IdValue = new Guid("1c321933-bddf-4da9-9242-863c606ae8af");

		/// <summary>Идентификатор команды</summary>
		public override Guid Id => IdValue;

		/// <summary>Отображаемое имя команды</summary>
		public override string DisplayName =>
			IoC.LanguageIsEnglish ? @"Open the layer list" : @"Открытие панели со списком слоев на схеме";

		/// <summary>Имя категории, к которой принадлежит команда</summary>
		public override string CategoryName => IoC.Language.Text(CommonUITextModule.ViewId);

		/// <summary>Выполнение команды</summary>
		/// <param name="args">Аргументы команды</param>
		public override void Execute(object args)
		{
			var shell = IoC.Shell;

			// The panel container is made visible before the panel is chosen, so the layer list is
			// shown even when the container was hidden.
			shell.PanelContainerIsVisible = true;
			
			shell.PanelContainer.SetCurrentPanel(LayerPanel.PanelId);
			
			base.Execute(args);
		}

		/// <summary>Признак автоматически повторяемой команды</summary>
		/// <remarks>Это требуется в случае, если горячая клавиша задейтствуется при вводе символов в текстовое поле</remarks>
		public override bool CanBeAutoRepeated => false;

		/// <summary>Назначенные по умолчанию клавиатурные сокращения</summary>
		/// <returns>Перечисление</returns>
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			// A two-key chord: L pressed twice in a row opens the layer list.
			yield return new KeyboardShortcut{ShellCommandId = IdValue, FirstKey = Key.L, SecondKey = Key.L};
		}
	} // class OpenLayerPanelShellCommand
}
