namespace BRASAREX
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.EmergencyPlan;

    /// <summary>
    /// Команда для скрытия боковой панели
    /// </summary>
    internal class HidePanelContainerCommand : ShellCommandBase
    {
        /// <summary>
        /// Значение идентификатора команды
        /// </summary>
        public static readonly Guid IdValue = new Guid("3320c646-c540-47c3-a545-d701a55c1d03");

        /// <summary>
        /// Получить идентификатор команды
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Получить отображаемое имя команды
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Hide the side panel" : "Скрытие боковой панели";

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
            // Hiding is set directly, so running the command on an already hidden panel changes
            // nothing.
            IoC.Shell.PanelContainerIsVisible = false;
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
            // The default is pressing Oem6 twice, so a single Oem6 press stays free for the show
            // command.
            yield return new KeyboardShortcut { ShellCommandId = IdValue, FirstKey = Key.Oem6, SecondKey = Key.Oem6 };
        }
    }
}
