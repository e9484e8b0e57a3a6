namespace BRASAREX
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows.Input;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.EmergencyPlan;

    /// <summary>
    /// Команда для открытия сайта технической поддержки
    /// </summary>
    internal class OpenTechSupportSiteCommand : ShellCommandBase
    {
        /// <summary>
        /// Значение идентификатора команды
        /// </summary>
        public static readonly Guid IdValue = new Guid("8d6ea8b2-b1ec-4e04-8dd9-1d7717756e8f");

        /// <summary>
        /// Получить идентификатор команды
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Получить отображаемое имя команды
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Open the technical support site" : "Открытие сайта технической поддержки";

        /// <summary>
        /// Получить имя категории, к которой принадлежит команда
        /// </summary>
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

        /// <summary>
        /// Выполнить команду
        /// </summary>
        /// <param name="args">Параметр</param>
        public override void Execute(object args)
        {
            // This is a mail link rather than a web page, so Process.Start hands it to the default
            // mail client registered in the system.
            var url = "mailto:helpdesk@mail.example";
            try
            {
                // Win32Exception is thrown when no program is associated with the mailto scheme,
                // and it is swallowed so the command does nothing visible instead of failing.
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            catch (Win32Exception)
            {
            }

            // The base handler still runs even when opening the mail client failed.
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
            // F1 is bound to this command by default.
            yield return new KeyboardShortcut { ShellCommandId = IdValue, FirstKey = Key.F1 };
        }
    }
}
