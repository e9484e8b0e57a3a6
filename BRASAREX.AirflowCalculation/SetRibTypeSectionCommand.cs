/*
 * Undoable command that changes the cross-section type of a rib type and, when UpdateRibs is set,
 * carries the change over to ribs of that type. Execute records the old id, returns false when the
 * new id is the same, and otherwise writes the new id to the type. Undo writes the old id back to
 * the type and to each rib recorded during Execute, raising a change notification for each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class SetRibTypeSectionCommand : SceneCommandBase
    {
        private List<IRib> _updatedRibs = new List<IRib>();

        public RibType RibType { get; private set; }

        public Guid? NewSectionTypeId { get; private set; }

        public Guid? OldSectionTypeId { get; private set; }

        /// <summary>
        /// Read inside Execute, so it must be set before the command runs; Undo touches ribs only
        /// if it was true at that time.
        /// </summary>
        public bool UpdateRibs { get; set; }

        public SetRibTypeSectionCommand(RibType ribType, Guid? newSectionTypeId)
        {
            if (ribType == null)
                throw new ArgumentNullException("ribType");

            RibType = ribType;
            NewSectionTypeId = newSectionTypeId;
        }

        public override string DisplayName
        {
            get
            {

                return
                    !IoC.LanguageIsEnglish
                    ? "Задание поперечного сечения у типа выработки"
                    : "Setting the cross-section of airway type";
            }
        }

        protected override bool ExecuteInternal()
        {
            OldSectionTypeId = RibType.CrossSectionTypeId;

            // Nullable comparison: two null ids count as equal, so clearing an already empty
            // section does nothing and returns false.
            if (OldSectionTypeId == NewSectionTypeId)
                return false;

            RibType.CrossSectionTypeId = NewSectionTypeId;
            if (UpdateRibs)
                UpdateRibProps();
            return true;
        }

        private void UpdateRibProps()
        {
            _updatedRibs.Clear();
            List<IRib> ribs = IoC.Scene.Ribs().ToList();
            for (int i = 0; i < ribs.Count; i++)
            {
                IRib rib = ribs[i];
                if (RibProperties.RibTypeId(rib) != RibType.Id)
                    continue;
                // A rib whose section differs from the type's old value keeps its own section.
                // Example: the type goes from A to B; a rib of this type with A becomes B, while
                // one with C stays C.
                if (RibProperties.CrossSectionTypeId(rib) != OldSectionTypeId)
                    continue;

                RibProperties.SetCrossSectionTypeId(rib, NewSectionTypeId);
                _updatedRibs.Add(rib);
                IoC.Scene.RaiseVisualObjectChanged(rib);
            }
        }

        protected override void UndoInternal()
        {
            RibType.CrossSectionTypeId = OldSectionTypeId;
            for (int i = 0; i < _updatedRibs.Count; i++)
            {
                IRib rib = _updatedRibs[i];
                RibProperties.SetCrossSectionTypeId(rib, OldSectionTypeId);
                IoC.Scene.RaiseVisualObjectChanged(rib);
            }
        }
    }
}
