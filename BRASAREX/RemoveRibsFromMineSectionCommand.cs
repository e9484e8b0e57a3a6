/*
 * Detaches the currently selected airways from one mine section as an undoable command. Execution
 * removes from the section every selected rib it contains and records each removed rib. It then
 * refreshes painting for the section and its parent, and redraws the removed ribs. Undo re-adds
 * the recorded ribs, repeats the refresh and redraw, and clears the record. The list of recorded
 * ribs is the only state shared between Execute and Undo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class RemoveRibsFromMineSectionCommand : SceneCommandBase
    {
        public RemoveRibsFromMineSectionCommand(MineSection mineSection)
        {
            if (mineSection == null)
                throw new ArgumentNullException("mineSection");

            MineSection = mineSection;
        }

        public MineSection MineSection { get; private set; }
        public override string DisplayName
        {
            get
            {
				if (IoC.LanguageIsEnglish)
				{
					return @"Detaching airways from a mine section";
				}
				else
				{
					return @"Отсоединение выделенных выработок";
				}
            }
        }
        /// <summary>
        /// This counts the ribs removed by the last execution. It falls back to 0 after undo clears
        /// the list.
        /// </summary>
        public int DetachedRibsCount { get { return _detachedRibs.Count; } }

        protected override bool ExecuteInternal()
        {
            var selectedRibs = IoC.Scene.SelectedObjects.OfType<IRib>().ToList();
            // With nothing selected, the command reports that it was not executed and changes
            // nothing.
            if (selectedRibs.Count == 0)
                return false;

            var isExecuted = false;

            for (var i = 0; i < selectedRibs.Count; ++i)
            {
                var rib = selectedRibs[i];
                var ribId = rib.Id;
                // Ribs that are selected but not in this section are skipped. A rib listed twice
                // in the selection is removed only once, because the second ContainsRib check
                // fails.
                if (MineSection.ContainsRib(ribId))
                {
                    MineSection.DeleteRib(ribId);
                    _detachedRibs.Add(rib);
                    isExecuted = true;
                }
            }

            // The refresh runs even when no rib was removed. The redraw loop below then has
            // nothing to do.
            UpdatePaintedRibs();

            for (var i = 0; i < _detachedRibs.Count; ++i)
            {
                _detachedRibs[i].Render(false);
            }

            return isExecuted;
        }

        /// <summary>
        /// Repaints the parent first, when ParentId is set and the parent can still be found, and
        /// then this section. The parent is included because its painted ribs can depend on this
        /// section's ribs.
        /// </summary>
        private void UpdatePaintedRibs()
        {
            if (MineSection.ParentId != null)
            {
                var parent = IoC.MineSections.Section(MineSection.ParentId.Value);

                if (parent != null)
                {
                    IoC.MineSections.UpdatePaintedRibs(parent);
                }
            }

            IoC.MineSections.UpdatePaintedRibs(MineSection);
        }
        /// <summary>
        /// Ribs are re-added by Id in the order they were removed. Clearing the list at the end
        /// makes DetachedRibsCount 0 and prevents a second undo from adding them again.
        /// </summary>
        protected override void UndoInternal()
        {
            for (var i = 0; i < _detachedRibs.Count; ++i)
            {
                MineSection.AddRib(_detachedRibs[i].Id);
            }
            UpdatePaintedRibs();

            for (var i = 0; i < _detachedRibs.Count; ++i)
            {
                _detachedRibs[i].Render(false);
            }
            _detachedRibs.Clear();
        }

        private readonly List<IRib> _detachedRibs = new List<IRib>();
    }
}
