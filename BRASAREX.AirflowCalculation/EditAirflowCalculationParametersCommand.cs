using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Класс команды, выполняющей редактирование параметров расчета стационарного воздухораспределения.
    /// </summary>
    internal class EditAirflowCalculationParametersCommand: ShellCommandBase
    {
        /// <summary>
        /// Уникальный ID команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("63296b5d-81e3-4ed2-bc24-c5832cba68b6");

        /// <summary>
        /// Уникальный ID команды.
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Отображаемое имя команды.
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Edit the parameters of the airflow simulation" :
            "Редактирование параметров расчета стационарного воздухораспределения";

        /// <summary>
        /// Имя категории команды.
        /// </summary>
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.VentilationId);


        /// <summary>
        /// Выполняет логику команды.
        /// </summary>
        ///
        /// <param name="args">
        /// Экземпляр типа System.Object.
        /// </param>
        public override void Execute(object args)
        {
            // Modal dialog. Any parameter changes are made inside it before it closes.
            var dlg = new AirCalculationParamsForm {Owner = IoC.Shell.OwnerForDialogs};
            dlg.ShowDialog();

            // Base execution happens after the dialog is closed.
            base.Execute(args);
        }

        /// <summary>
        /// Получает или задает признак того что команда может быть повторена автоматически
        /// </summary>
        public override bool CanBeAutoRepeated
        {
            // The command opens a dialog, so it is not auto-repeated.
            get { return false; }
        }
    }
}
