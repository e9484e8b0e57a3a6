namespace BRASAREX
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.EmergencyPlan;

    /// <summary>
    /// Команда для применения настроек отображения
    /// </summary>
    internal class ApplyDisplaySettingsCommand : ShellCommandBase
    {
        /// <summary>
        /// Значение идентификатора команды
        /// </summary>
        public static readonly Guid IdValue = new Guid("74f63930-19e3-4f57-9942-b1a21b3b9b0c");

        /// <summary>
        /// Инициализация нового экземпляра типа ApplyDisplaySettingsCommand
        /// </summary>
        /// <param name="settingsOrderIndex">Порядковый индекс настроек</param>
        public ApplyDisplaySettingsCommand(int settingsOrderIndex)
        {
            // The index must not be negative; upper bounds are checked only at execution time,
            // against the current settings list.
            if (settingsOrderIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(settingsOrderIndex));
            }

            // One command instance exists per settings slot, and its Id below is derived from this
            // index.
            SettingsOrderIndex = settingsOrderIndex;
        }

        /// <summary>
        /// Получить порядковый индекс настроек
        /// </summary>
        public int SettingsOrderIndex { get; private set; }

        /// <summary>
        /// Получить идентификатор команды
        /// </summary>
        public override Guid Id => Conversions.GuidFromInt(SettingsOrderIndex, IdValue);

        /// <summary>
        /// Получить отображаемое имя команды
        /// </summary>
        public override string DisplayName => string.Format(IoC.LanguageIsEnglish ? "Apply display settings No. {0}" : "Применение {0} настроек отображения", SettingsOrderIndex + 1);

        /// <summary>
        /// Получить имя категории, к которой принадлежит команда
        /// </summary>
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.DisplayId);

        /// <summary>
        /// Выполнить команду
        /// </summary>
        /// <param name="args">Параметр</param>
        public override void Execute(object args)
        {
            // Settings can be added or removed at run time, so the list is read fresh on every
            // execution.
            var settings = RibbonDisplayTabVM.Default.Settings.ToList();
            // An index beyond the saved settings makes the command do nothing, so shortcuts for
            // empty slots are ignored.
            if (SettingsOrderIndex >= settings.Count)
            {
                return;
            }

            // The work is delegated to the settings item's own apply command, so both paths behave
            // the same.
            settings[SettingsOrderIndex].ApplyCommand.Execute(null);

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
            var result = new List<KeyboardShortcut>();

            // Every default shortcut starts with D; the second key is the digit of the one-based
            // slot number.
            var pattern = new KeyboardShortcut { ShellCommandId = Id, FirstKey = Key.D };
            switch (SettingsOrderIndex)
            {
                // Index 0 maps to D then 1, and so on up to index 8 mapping to D then 9.
                case 0:
                    pattern.SecondKey = Key.D1;
                    result.Add(pattern);
                    break;

                case 1:
                    pattern.SecondKey = Key.D2;
                    result.Add(pattern);
                    break;

                case 2:
                    pattern.SecondKey = Key.D3;
                    result.Add(pattern);
                    break;

                case 3:
                    pattern.SecondKey = Key.D4;
                    result.Add(pattern);
                    break;

                case 4:
                    pattern.SecondKey = Key.D5;
                    result.Add(pattern);
                    break;

                case 5:
                    pattern.SecondKey = Key.D6;
                    result.Add(pattern);
                    break;

                case 6:
                    pattern.SecondKey = Key.D7;
                    result.Add(pattern);
                    break;

                case 7:
                    pattern.SecondKey = Key.D8;
                    result.Add(pattern);
                    break;

                case 8:
                    pattern.SecondKey = Key.D9;
                    result.Add(pattern);
                    break;
            }

            // Indexes 9 and above match no case and get no default shortcut, so an empty list is
            // returned.
            return result;
        }
    }
}
