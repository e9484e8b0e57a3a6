/*
 * Undoable scene command that sets one rib's temperature survey air quantity and restores the
 * previous value on undo. Both directions notify the scene that the rib changed and redraw it.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class SetRibTSurveyQCommand : SceneCommandBase
    {
        public SetRibTSurveyQCommand(IRib rib, double newQ)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");

            Rib = rib;
            NewQ = newQ;
        }

        public IRib Rib { get; private set; }

        public double OldQ { get; private set; }

        public double NewQ { get; private set; }

        public override string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return @"Задание расходов, измеренных в ходе проведения температурной съемки";
                return @"Setting temperature survey's air quantities";
            }
        }

        /// <summary>
        /// The old value is read at execution time, just before it is overwritten, so undo restores
        /// whatever the rib held at that moment; NewQ is not validated.
        /// </summary>
        protected override bool ExecuteInternal()
        {
            OldQ = RibHeatProperties.TSurveyQ(Rib);
            RibHeatProperties.SetTSurveyQ(Rib, NewQ);
            IoC.Scene.RaiseVisualObjectChanged(Rib);
            Rib.Render(false);
            return true;
        }

        protected override void UndoInternal()
        {
            RibHeatProperties.SetTSurveyQ(Rib, OldQ);
            IoC.Scene.RaiseVisualObjectChanged(Rib);
            Rib.Render(false);
        }
    }
}
