namespace BRASAREX
{
    using System;
    using System.Linq;
    using System.Windows;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.EmergencyPlan;

    /// <summary>
    /// Команда для удаления всех прикрепленных документов
    /// </summary>
    internal class DeleteAllDocumentsShellCommand : ShellCommandBase
    {
        /// <summary>
        /// Значение идентификатора команды
        /// </summary>
        public static readonly Guid IdValue = new Guid("21c07c00-b8e4-43f2-a7e4-f8511774f69d");

        /// <summary>
        /// Получить идентификатор команды
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Получить отображаемое имя команды
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Delete all attached documents" : "Удаление всех прикрепленных документов";

        /// <summary>
        /// Получить имя категории, к которой принадлежит команда
        /// </summary>
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        /// <summary>
        /// Выполнить команду
        /// </summary>
        /// <param name="args">Параметр</param>
        public override void Execute(object args)
        {
            // The documents are copied to a list so that deleting them does not change the
            // collection being iterated.
            var panel = DocumentPanelVM.Default;
            var documents = panel.Documents.ToList();
            // With no documents there is nothing to confirm, so no prompt is shown.
            if (documents.Count == 0)
            {
                return;
            }

            // Only an explicit Yes deletes; any other answer leaves all documents attached.
            var result = IoC.MessageBox.ShowAskMessage(IoC.LanguageIsEnglish ? "Delete all documents?" : "Удалить все документы?", false);
            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            foreach (var item in documents)
            {
                // The false flag is passed on every call, since the bulk deletion was already
                // confirmed once above.
                panel.DeleteDocument(item, false);
            }

            // The base handler is skipped when nothing is deleted, because the early returns above
            // leave before it.
            base.Execute(args);
        }

        /// <summary>
        /// Получить признак того, что при зажатии и удержании на клавише или клавишах в комбинации клавиш данной команды, команда может выполняться с небольшим интервалом автоматически
        /// </summary>
        public override bool CanBeAutoRepeated => false;
    }
}
