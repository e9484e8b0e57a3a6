namespace BRASAREX
{
    using System;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.EmergencyPlan;

    /// <summary>
    /// Команда для сохранения текущих настроек отображения
    /// </summary>
    internal class SaveCurrentSettingsCommand : ShellCommandBase
    {
        /// <summary>
        /// Значение идентификатора команды
        /// </summary>
        public static readonly Guid IdValue = new Guid("d1c3631d-0228-443c-b1d4-6dfff66bfd4f");

        /// <summary>
        /// Получить идентификатор команды
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Получить отображаемое имя команды
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Save the current display settings" : "Сохранение текущих настроек отображения";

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
            // The suggested title is the base text plus the next number; with 2 settings saved, it
            // becomes "Display settings 3".
            var baseTitle = IoC.LanguageIsEnglish ? "Display settings " : "Настройки отображения ";
            baseTitle += RibbonDisplayTabVM.Default.Settings.Count + 1;

            var settings = new DisplaySettings { Title = baseTitle };
            // AllowTheSameResultName lets the user accept the suggested title unchanged.
            var renameForm = new RenameForm(baseTitle) { Owner = IoC.Shell.OwnerForDialogs, AllowTheSameResultName = true };
            // Only a confirmed dialog saves anything; on cancel, no settings are captured or
            // added.
            if (renameForm.ShowDialog() == true)
            {
                settings.Title = renameForm.ResultName;
                // The current display state is captured only after the user has named it, and
                // before it is added to the ribbon list.
                settings.SaveCurrent();
                RibbonDisplayTabVM.Default.AddDisplaySettings(settings);
            }

            base.Execute(args);
        }

        /// <summary>
        /// Получить признак того, что при зажатии и удержании на клавише или клавишах в комбинации клавиш данной команды, команда может выполняться с небольшим интервалом автоматически
        /// </summary>
        public override bool CanBeAutoRepeated => false;
    }
}
