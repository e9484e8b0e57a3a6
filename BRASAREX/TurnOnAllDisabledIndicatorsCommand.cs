namespace BRASAREX
{
    using System;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.EmergencyPlan;

    /// <summary>
    /// Команда для включения выключенных индикаторов
    /// </summary>
    internal class TurnOnAllDisabledIndicatorsCommand : ShellCommandBase
    {
        /// <summary>
        /// Значение идентификатора команды
        /// </summary>
        public static readonly Guid IdValue = new Guid("073628a4-2e82-4ae0-aad8-f2ab1039466b");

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
        public override string DisplayName => IoC.LanguageIsEnglish ? "Turn on indicators" : "Включение выключенных индикаторов";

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
            // Switching all indicators on inside PostponeRefresh lets the many changes produce one
            // redraw instead of one per indicator.
            IoC.Scene.PostponeRefresh(() =>
            {
                // The "Indicators" field name must match the one used by the commands that turn
                // indicators off, or they will act on different sets.
                IoC.Scene.TurnOnAllIndicators(IndicatorsField);
            });

            base.Execute(args);
        }

        /// <summary>
        /// Получить признак того, что при зажатии и удержании на клавише или клавишах в комбинации клавиш данной команды, команда может выполняться с небольшим интервалом автоматически
        /// </summary>
        public override bool CanBeAutoRepeated => false;
    }
}
