/*
 * Opens the sensors form modally over the shell's dialog owner and calls base.Execute once it
 * closes.
 */
using System;
using BRASAREX.EmergencyPlan.UI.Forms.SensorsData;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Работа с сенсорами.
    /// </summary>
    internal class OpenSensorsCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("50176426-a256-4a9a-8fcd-d362ee3114d3");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish ? "Добавление новых датчиков" : "Adding new sensors";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public override void Execute(object args)
        {
            // A new form is built on each run.
            var resultDIStatement = new SensorsForm { Owner = IoC.Shell.OwnerForDialogs };
            resultDIStatement.ShowDialog();

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
