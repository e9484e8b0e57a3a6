using BRASAREX.EmergencyPlan;

namespace BRASAREX
{
    using System;
    using System.Linq;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Команда для отключения всех объектов
    /// </summary>
    internal class TurnOffAllCommand : ShellCommandBase
    {
        /// <summary>
        /// Значение идентификатора команды
        /// </summary>
        public static readonly Guid IdValue = new Guid("924a77cb-cde5-4e92-b747-77debc258f36");

        /// <summary>
        /// Значение идентификатора показа некоторых несекций схемы
        /// </summary>
        private readonly Guid _displayNotUsedRibModeId = new Guid("7b94740b-fc99-40ad-bad4-b16ea3cd47ba");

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
        public override string DisplayName => IoC.LanguageIsEnglish ? "Turn off all" : "Отключение всех объектов";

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
            // All changes run inside PostponeRefresh so the scene redraws once at the end.
            IoC.Scene.PostponeRefresh(() =>
            {
                // The mode with this identifier is skipped, so it keeps its current state when
                // everything else is turned off.
                foreach (var item in IoC.Scene.DisplayModes.Where(item => item.Id != _displayNotUsedRibModeId))
                {
                    // Indicator modes are always disabled, even when they are not shown in the UI.
                    if (item.IsForIndicator)
                    {
                        IoC.Scene.DisableDisplayMode(item.Id);
                    }
                    else
                    {
                        // Other modes are disabled only if they are visible in the UI, so hidden
                        // modes keep their state.
                        if (item.IsUIVisible)
                        {
                            IoC.Scene.DisableDisplayMode(item.Id);
                        }
                    }
                }

                // Besides disabling modes, existing indicators are cleared from every object that
                // has them.
                var objects = IoC.Scene.AllObjects().OfType<IVisualObjectWithIndicators>().ToList();
                foreach (var item in objects)
                {
                    ObjectWithIndicators.ClearIndicators(item);
                }
            });

            base.Execute(args);
        }

        /// <summary>
        /// Получить признак того, что при зажатии и удержании на клавише или клавишах в комбинации клавиш данной команды, команда может выполняться с небольшим интервалом автоматически
        /// </summary>
        public override bool CanBeAutoRepeated => false;
    }
}
