using System;
using System.IO.Packaging;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Команда "Сравнение схем".
    /// </summary>
    internal class CompareSchemesShellCommand : ShellCommandBase
    {
        #region Индентификатор команды

        /// <summary>
        /// Индентификатор по умолчанию.
        /// </summary>
        public static readonly Guid IdValue = new Guid("92396438-5b0a-407e-914d-8bdd77cc73d6");

        /// <summary>
        /// Идентификатор команды, задающий ее место в системе.
        /// </summary>
        public override Guid Id => IdValue;

        #endregion Индентификатор команды

        /// <summary>
        /// Наименование команды.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish) return "Compare schemes";
                return "Сравнение схем";
            }
        }

        /// <summary>
        /// Наименование категории, под которой будет функционировать команда.
        /// </summary>
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        /// <summary>
        /// Может ли команда автоматически повторяться при отжатой клавише мыши. Используется в меню, ленте.
        /// </summary>
        public override bool CanBeAutoRepeated => false;

        /// <summary>
        /// Выполнить команду.
        /// </summary>
        /// <param name="args">аргументы.</param>
        public override void Execute(Object args)
        {
            // The command is a toggle. If comparison mode is already on, this press turns it off
            // and restores the diagram; otherwise it starts a new comparison.
            if (IoC.Scene.HasDisplayModeEnabled(CompareSchemesMode.ModeId))
                Deactivate();
            else
                Activate();

            // This runs after either branch, even when Activate stopped early because no scheme
            // was open, the dialog was cancelled or the comparison failed.
            base.Execute(args);
        }

        /// <summary>
        /// Активировать команду.
        /// </summary>
        private static void Activate()
        {
            // Выключаем режим "Сравнение схем"
            IoC.Scene.DisableDisplayMode(CompareSchemesMode.ModeId);

            // Если схема не открыта
            if (IoC.Scene.VisibleRibs().Count <= 0)
            {
                // Having no visible branches counts as having no first scheme. Comparison mode was
                // already switched off above, so it stays off.
                var errorMessage = IoC.LanguageIsEnglish
                    ? "To compare two schemes, you first need to open or create the first scheme."
                    : "Чтобы сравнить две схемы, сначала нужно открыть или создать первую схему.";

                IoC.MessageBox.ShowMessage(errorMessage);
                return;
            }

            // Запускаем диалоговое окно для получения данных о сравниваемой схеме
            var compareSchemesForm = new CompareSchemesForm { Owner = IoC.Shell.OwnerForDialogs };
            // ShowDialog returns a nullable bool, so both false and null end the command here.
            var result = compareSchemesForm.ShowDialog();
            if (result != true)
                return;

            // Сравниваем схемы
            if (!ErrorHandler.TryExecuteFileAction(() =>
            {
                var package = Package.Open(compareSchemesForm.SchemaPath);
                if (package == null) throw new ArgumentNullException(nameof(package));

                var dataProvider = IoC.Shell.DataProvider;
                if (dataProvider == null) throw new ArgumentNullException(nameof(dataProvider));

                // Display modes are saved and switched off before the comparison, so Deactivate
                // can switch the same ones back on.
                CompareSettings.SaveAndDisableDisplayModes();
                var (createdRibsIds, createdRibItemsIds) =
                    dataProvider.CompareSchemes(package, CompareSettings.IsOriginalSchema);
                CompareSettings.SetCreatedRibsIds(createdRibsIds);
                CompareSettings.SetCreatedRibItemsIds(createdRibItemsIds);

                // The mode is enabled only after the comparison and the stored ids have succeeded,
                // so the next Execute takes the Deactivate branch.
                IoC.Scene.EnableDisplayMode(CompareSchemesMode.ModeId);
                package.Close();
            }))
                return;

            // This is reached only when TryExecuteFileAction reports success. After a failure
            // nothing is redrawn and no notification is shown.
            IoC.Scene.Refresh();

            var title = IoC.LanguageIsEnglish ? "Comparison of schemes" : "Сравнение схем";
            var message = IoC.LanguageIsEnglish
                ? "Comparison of schemes has been successfully completed."
                : "Сравнение схем успешно выполнено.";

            IoC.Notification.Notify(title, message);
        }

        /// <summary>
        /// Деактивировать команду.
        /// </summary>
        private static void Deactivate()
        {
            // Удаляем временные элементы
            CompareSettings.DeleteTemporaryObjects();

            // Выключаем режим "Сравнение схем"
            IoC.Scene.DisableDisplayMode(CompareSchemesMode.ModeId);

            // Включаем режимы, которые при сравнении схем были выключены автоматически.
            CompareSettings.EnableDisplayModes();
        }
    }
}
