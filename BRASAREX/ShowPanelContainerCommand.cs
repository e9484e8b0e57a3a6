namespace BRASAREX
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.EmergencyPlan;

    /// <summary>
    /// Команда для отображения боковой панели
    /// </summary>
    internal class ShowPanelContainerCommand : ShellCommandBase
    {
        /// <summary>
        /// Значение идентификатора команды
        /// </summary>
        public static readonly Guid IdValue = new Guid("af61332f-a0e0-43c8-942f-304d380ea1f1");

        /// <summary>
        /// Получить идентификатор команды
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Получить отображаемое имя команды
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Show the side panel" : "Отображение боковой панели";

        /// <summary>
        /// Получить имя категории, к которой принадлежит команда
        /// </summary>
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.SchemaId);

        /// <summary>
        /// Выполнить команду
        /// </summary>
        /// <param name="args">Параметр</param>
        public override void Execute(object args)
        {
            // Showing is set directly, so running the command on an already visible panel changes
            // nothing.
            IoC.Shell.PanelContainerIsVisible = true;
            base.Execute(args);
        }

        /// <summary>
        /// Получить признак того, что при зажатии и удержании на клавише или клавишах в комбинации клавиш данной команды, команда может выполняться с небольшим интервалом автоматически
        /// </summary>
        public override bool CanBeAutoRepeated => false;

        /// <summary>
        /// Получить сочетания клавиш по умолчанию
        /// </summary>
        /// <returns>Сочетания клавиш</returns>
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // A single Oem6 press shows the panel, and the hide command uses the same key pressed
            // twice.
            yield return new KeyboardShortcut { ShellCommandId = IdValue, FirstKey = Key.Oem6 };
        }
    }
}
