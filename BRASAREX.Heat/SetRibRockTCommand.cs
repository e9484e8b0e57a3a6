/*
 * Undoable scene command that sets one rib's virgin rock temperature. Execution saves the old
 * value before writing the new one, and undo writes the saved value back; both notify the scene
 * and redraw the rib.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class SetRibRockTCommand : SceneCommandBase
    {
        public SetRibRockTCommand(IRib rib, double newRockT)
        {
            if (rib == null)
                throw new System.ArgumentNullException("rib");

            Rib = rib;
            NewRockT = newRockT;
        }

        public IRib Rib { get; private set; }

        public double NewRockT { get; private set; }

        public double OldRockT { get; private set; }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Setting the virgin rock temperature" : "Задание температуры нетронутой породы"; }
        }

        protected override bool ExecuteInternal()
        {
            // Read at execution time, not in the constructor, so undo restores the value the rib
            // had just before this command ran.
            OldRockT = RibHeatProperties.VirginRockT(Rib);
            RibHeatProperties.SetVirginRockT(Rib, NewRockT);

            IoC.Scene.RaiseVisualObjectChanged(Rib);
            Rib.Render(false);

            return true;
        }

        protected override void UndoInternal()
        {
            RibHeatProperties.SetVirginRockT(Rib, OldRockT);

            IoC.Scene.RaiseVisualObjectChanged(Rib);
            Rib.Render(false);
        }
    }
}
