/*
 * Lets the user click airways to form a path and then shows that path in a modal pressure chart.
 * Enter ends the selection the same way Finish does, and other keys go to the base path-selection
 * logic.
 */
using System;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class PressureChartAlgorithm : SelectPathConsideringQAlgorithm
    {
        public static readonly Guid IdValue = new Guid("9bee6e29-e420-499d-8eee-eba8b4b0eb1a");

        public override Guid Id { get { return IdValue; } }

        public override string Name { get { return IoC.LanguageIsEnglish ? "Creating Pressure Chart" : "Создание депрессиограммы"; } }

        public override void Start()
        {
            base.Start();
            if (IoC.StatusBar != null)
                IoC.StatusBar.Message = IoC.LanguageIsEnglish ? "Click at airways that should be a part of the path (Enter to finish, right click to cancel)" : "Щелкните на выработках, которые должны войти в путь (Enter - завершение, правая кнопка - отмена)";
        }

        public override bool OnKeyDown(AlgorithmKeyEventArgs e)
        {
            // Returning true marks Enter as handled so the base class does not act on it.
            if (e.Key == Key.Return)
            {
                Finish();  
                return true;
            }
            return base.OnKeyDown(e);
        }

        public override void Finish()
        {
            // The chart opens only for a non-empty path. base.Finish runs after the dialog is
            // closed in either case.
            if (SelectedPath.Ribs.Count > 0)
                new PressureChartForm(SelectedPath) { Owner = IoC.Shell.OwnerForDialogs }.ShowDialog(); 
            base.Finish();
        }
    }
}
