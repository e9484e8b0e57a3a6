/*
 * Lets the user click airways to form a path and then shows the selected path in a modal gas
 * concentration chart. Pressing Enter ends the selection the same way Finish does.
 */
using System;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class GasConcentrationChartAlgorithm : SelectPathConsideringQAlgorithm
    {
        public static readonly Guid IdValue = new Guid("d560aba2-8a2f-4fa2-8cae-ed6353edd533");

        public override Guid Id { get { return IdValue; } }

        public override string Name { get { return IoC.LanguageIsEnglish ? "Creating gas concentration chart" : "Создание диаграммы концентраций газов"; } }

        public override void Start()
        {
            base.Start();
            // The status bar may be absent, in which case the hint is skipped.
            if (IoC.StatusBar != null)
                IoC.StatusBar.Message = IoC.LanguageIsEnglish ? "Click at airways that should be a part of the path (Enter to finish, right click to cancel)" : "Щелкните на выработках, которые должны войти в путь (Enter - завершение, правая кнопка - отмена)";
        }

        public override bool OnKeyDown(AlgorithmKeyEventArgs e)
        {
            // Returning true marks Enter as handled, so the base class does not process it; every
            // other key goes to the base class.
            if (e.Key == Key.Return)
            {
                Finish();
                return true;
            }
            return base.OnKeyDown(e);
        }

        public override void Finish()
        {
            // The chart opens only when at least one airway is selected. base.Finish runs after
            // the modal dialog closes, or at once when the path is empty.
            if (SelectedPath.Ribs.Count > 0)
                new GasConcentrationChartForm(SelectedPath) { Owner = IoC.Shell.OwnerForDialogs }.ShowDialog();
            base.Finish();
        }
    }
}
