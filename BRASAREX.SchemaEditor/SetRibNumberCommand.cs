/*
 * Changes a rib's number as an undoable command. The previous number is saved on each execution so
 * that undo can restore it. In both directions the scene is told the rib changed before the rib is
 * redrawn.
 */
namespace BRASAREX.SchemaEditor
{
    using System;
    using BRASAREX.WelmeRen.Common;

    internal class SetRibNumberCommand : SceneCommandBase
    {
        public SetRibNumberCommand(IRib rib, string newNumber)
        {
            if (rib is null)
            {
                throw new ArgumentNullException("rib");
            }

            // Null is rejected, but an empty string is accepted as a new number.
            if (newNumber is null)
            {
                throw new ArgumentNullException("newNumber");
            }

            Rib = rib;
            NewNumber = newNumber;
        }

        public IRib Rib { get; private set; }

        public string NewNumber { get; private set; }

        public string OldNumber { get; private set; }

        public override string DisplayName =>
            IoC.LanguageIsEnglish
                ? "Numbering the airways"
                : "Задание номеров выработок";

        protected override bool ExecuteInternal()
        {
            // Captured when the command runs, not in the constructor, so it holds the number the
            // rib had at that moment.
            OldNumber = Rib.Number;
            Rib.Number = NewNumber;
            IoC.Scene.RaiseVisualObjectChanged(Rib);
            Rib.Render(false);
            return true;
        }

        protected override void UndoInternal()
        {
            Rib.Number = OldNumber;
            IoC.Scene.RaiseVisualObjectChanged(Rib);
            Rib.Render(false);
        }
    }
}
