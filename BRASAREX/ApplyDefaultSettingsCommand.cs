namespace BRASAREX
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.EmergencyPlan;

    /// <summary>
    /// Команда для применения настроек отображения по умолчанию
    /// </summary>
    internal class ApplyDefaultSettingsCommand : ShellCommandBase
    {
        /// <summary>
        /// Значение идентификатора команды
        /// </summary>
        public static readonly Guid IdValue = new Guid("40ab26f4-19c1-4f12-9a36-68ef836566a0");

        /// <summary>
        /// Получить идентификатор команды
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Получить отображаемое имя команды
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Apply the default display settings" : "Применение настроек отображения по умолчанию";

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
            // Every display mode is reset to its default enabled state, whatever state it is in
            // now.
            foreach (var item in IoC.Scene.DisplayModes)
            {
                item.IsEnabled = item.IsEnabledByDefault;
            }

            // The list is materialized first so clearing indicators does not iterate over a live
            // scene enumeration.
            var objects = IoC.Scene.AllObjects().OfType<IVisualObjectWithIndicators>().ToList();
            for (var i = 0; i < objects.Count; i++)
            {
                // Indicators are cleared on every object that carries them, so the defaults start
                // from an empty indicator state.
                ObjectWithIndicators.ClearIndicators(objects[i]);
            }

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
            // D then 0 is the default key sequence, which sits before the D then 1 to D then 9
            // sequences used for saved display settings.
            yield return new KeyboardShortcut { ShellCommandId = IdValue, FirstKey = Key.D, SecondKey = Key.D0 };
        }
    }
}
