using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Класс команды, выполняющей редактирование параметров расчета отклонений расходов.
    /// </summary>
    internal class EditEstimateDeviationsParametersCommand: ShellCommandBase
    {
        /// <summary>
        /// Уникальный ID команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("2d5feeac-c1f6-4ce6-9c81-79a86d181830");

        /// <summary>
        /// Уникальный ID команды.
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Отображаемое имя команды.
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Edit the parameters of the airflow simulation" :
            "Редактирование параметров расчета отклонений расходов";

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
            // Modal dialog for the deviation-estimation parameters, such as the maximum number of
            // passes.
            var dlg = new EstimateDeviationsParamsForm {Owner = IoC.Shell.OwnerForDialogs};
            dlg.ShowDialog();

            // Runs after the dialog closes.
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
