/*
 * An undoable scene command that attaches the ribs selected in the scene to one mine section.
 * Execute skips ribs the section already contains and records the ribs it adds. It then repaints
 * the section and its parent and re-renders each added rib. Undo deletes only the recorded ribs,
 * repaints, re-renders them and clears the record. The command therefore never detaches a rib that
 * was attached before it ran.
 */
using BRASAREX.WelmeRen.Common;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX
{
    internal class AddRibsToMineSectionCommand : SceneCommandBase
    {
        /// <summary>
        /// Holds only the ribs this command added, so UndoInternal can remove exactly those and
        /// leave earlier attachments alone.
        /// </summary>
        private readonly List<IRib> _attachedRibs = new List<IRib>();

        public AddRibsToMineSectionCommand(MineSection mineSection)
        {
            if (mineSection is null)
                throw new System.ArgumentNullException(nameof(mineSection));

            MineSection = mineSection;
        }

        public MineSection MineSection { get; private set; }

        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Attaching airways to a mine section";
                }

                return "Привязка выделенных выработок";
            }
        }
        
        public int AttachedRibsCount => _attachedRibs.Count;

        protected override bool ExecuteInternal()
        {
            List<IRib> ribs = (from o in IoC.Scene.SelectedObjects
                               where o is IRib
                               select (IRib)o).ToList();
            if (ribs.Count == 0)
            {
                // When no ribs are selected, the command returns false without repainting or
                // rendering anything.
                return false;
            }

            bool result = false;

            for (int i = 0; i < ribs.Count; i++)
            {
                IRib rib = ribs[i];

                System.Guid ribId = rib.Id;
                // If three ribs are selected and one is already in the section, two are added,
                // AttachedRibsCount becomes 2 and the result is true. If all three are already in
                // it, the result is false.
                if (MineSection.ContainsRib(ribId))
                {
                    continue;
                }

                MineSection.AddRib(ribId);
                _attachedRibs.Add(rib);

                result = true;
            }

            UpdatePaintedRibs();

            for (int i = 0; i < _attachedRibs.Count; i++)
            {
                _attachedRibs[i].Render(false);
            }

            return result;
        }

        /// <summary>
        /// Repaints the parent section first, if ParentId is set and resolves to a known section,
        /// and then this section. A parent id that does not resolve is skipped without error.
        /// </summary>
        private void UpdatePaintedRibs()
        {
            if (MineSection.ParentId.HasValue)
            {
                MineSection parentMineSection = IoC.MineSections
                    .Section(MineSection.ParentId.Value);
                if (parentMineSection != null)
                {
                    IoC.MineSections.UpdatePaintedRibs(parentMineSection);
                }
            }

            IoC.MineSections.UpdatePaintedRibs(MineSection);
        }

        protected override void UndoInternal()
        {
            for (int i = 0; i < _attachedRibs.Count; i++)
            {
                MineSection.DeleteRib(_attachedRibs[i].Id);
            }

            UpdatePaintedRibs();

            for (int i = 0; i < _attachedRibs.Count; i++)
            {
                _attachedRibs[i].Render(false);
            }

            // Emptying the list lets a later Execute build a fresh record, so a repeated undo
            // finds nothing left to delete.
            _attachedRibs.Clear();
        }
    }
}
