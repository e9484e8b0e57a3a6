/*
 * Opens the form for responsible persons and executors modally over the shell's dialog owner, then
 * calls base.Execute after it closes.
 */
using System;
using BRASAREX.EmergencyPlan.UI.Forms.Responsible_Persons;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Работа с ответственными лицами.
    /// </summary>
    internal class OpenResponsiblePersonsCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("a751057c-53f8-483c-b9ff-5ec5cec7da9f");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish
            ? "Добавление новых ответственных лиц и исполнителей"
            : "Adding new responsible persons and executors";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.VentilationId);

        public override void Execute(object args)
        {
            // A new form instance is created on each run.
            var resultDIStatement = new ResponsiblePersonsForm { Owner = IoC.Shell.OwnerForDialogs };
            resultDIStatement.ShowDialog();

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
