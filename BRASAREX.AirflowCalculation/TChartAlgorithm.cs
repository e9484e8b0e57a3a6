/*
 * Lets the user click airways to form a path and then shows a modal temperature chart for it.
 * Unlike the gas and pressure charts, it derives from SelectPathAlgorithm rather than
 * SelectPathConsideringQAlgorithm.
 */
using System;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class TChartAlgorithm : SelectPathAlgorithm
    {
        public static readonly Guid IdValue = new Guid("268c9796-2f6c-4144-8542-5fd0a1314a28");

        public override Guid Id { get { return IdValue; } }

        public override string Name { get { return IoC.LanguageIsEnglish ? "Creating Temperature Chart" : "Создание термограммы"; }  }

        public override void Start()
        {
            base.Start();
            if (IoC.StatusBar != null)
                IoC.StatusBar.Message = IoC.LanguageIsEnglish ? "Click at airways that should be a part of the path (Enter to finish, right click to cancel)" : "Щелкните на выработках, которые должны войти в путь (Enter - завершение, правая кнопка - отмена)";
        }

        public override bool OnKeyDown(AlgorithmKeyEventArgs e)
        {
            // Enter finishes the selection and is reported as handled; all other keys go to the
            // base class.
            if (e.Key == Key.Return)
            {
                Finish();
                return true;
            }
            return base.OnKeyDown(e);
        }

        public override void Finish()
        {
            // Opens the chart only when at least one airway is selected, then always completes the
            // base Finish.
            if (SelectedPath.Ribs.Count > 0)
                new TChartForm(SelectedPath) { Owner = IoC.Shell.OwnerForDialogs }.ShowDialog();
            base.Finish();
        }
    }
}
