namespace BRASAREX
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.EmergencyPlan;

    /// <summary>
    /// Команда для отключения всех индикаторов
    /// </summary>
    internal class TurnOffAllIndicatorsCommand : ShellCommandBase
    {
        /// <summary>
        /// Значение идентификатора команды
        /// </summary>
        public static readonly Guid IdValue = new Guid("905f9879-a24a-4567-a1ed-54eb63e6b485");

        /// <summary>
        /// Текст строки
        /// </summary>
        public const string IndicatorsField = "Indicators";

        /// <summary>
        /// Получить идентификатор команды
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Получить отображаемое имя команды
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Turn off indicators" : "Отключение всех индикаторов";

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
            // Turning the indicators off is batched into a single redraw.
            IoC.Scene.PostponeRefresh(() =>
            {
                // This uses the same "Indicators" field name as the command that turns them back
                // on.
                IoC.Scene.TurnOffAllIndicators(IndicatorsField);
            });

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
            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.D,
                SecondKey = Key.I
            };
        }
    }
}
