using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Перенос модельного расхода воздуха в выработке в качестве фактического.
    /// </summary>
    internal class SaveCalculatedQAsMeasuredCommand: SceneCommandBase
    {
        /// <summary>
        /// Measured flow from before the last Execute, kept so Undo can restore it.
        /// </summary>
        private double _initialMeasuredQ;

        /// <summary>
        /// Конструктор из параметров.
        /// </summary>
        ///
        /// <param name="rib"> Выработка. </param>
        ///
        /// <exception cref="ArgumentNullException">
        /// Выбрасывается,
        /// когда один или несколько обязательна  аргументов имеют значение null.
        /// </exception>
        public SaveCalculatedQAsMeasuredCommand (IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException ("rib");
            }

            Rib = rib;
        }

        /// <summary>
        /// Свойство, хранящее ветвь.
        /// </summary>
        ///
        /// <value>
        /// Выработка.
        /// </value>
        public IRib Rib { get; private set; }

        /// <summary>
        /// Отображаемое имя команды.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Saving the calculated air quantities as the measured ones" : "Сохранение модельного расхода в качестве фактического";
            }
        }

        protected override bool ExecuteInternal ()
        {
            // Capture the old measured flow before overwriting it. Otherwise Undo would have
            // nothing to restore.
            _initialMeasuredQ = Rib.VentSurveyQ();
            // The calculated flow Q becomes the airway's measured flow.
            Rib.SetVentSurveyQ(Rib.Q);
            // Redraw so the airway shows the new measured value.
            Rib.Render();
            return true;
        }

        protected override void UndoInternal ()
        {
            // Undo restores only the measured value captured by the last Execute.
            Rib.SetVentSurveyQ(_initialMeasuredQ);
            Rib.Render();
        }
    }
}
