/*
 * Undoable command that changes the surface type of a rib type and, when UpdateRibs is true, also
 * moves matching ribs to the new surface. Execute stores the previous surface id first and returns
 * false without changes if the ids are equal. Undo puts the old id back on the type and on exactly
 * the ribs collected in _updatedRibs, notifying the scene for each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class SetRibTypeSurfaceCommand : SceneCommandBase
    {
        private List<IRib> _updatedRibs = new List<IRib>();

        public RibType RibType { get; private set; }

        public Guid? NewSurfaceTypeId { get; private set; }

        public Guid? OldSurfaceTypeId { get; private set; }

        public bool UpdateRibs { get; set; }

        public SetRibTypeSurfaceCommand(RibType ribType, Guid? newSurfaceTypeId)
        {
            if (ribType == null)
                throw new ArgumentNullException("ribType");

            RibType = ribType;
            NewSurfaceTypeId = newSurfaceTypeId;
        }

        public override string DisplayName
        {
            get
            {

                return
                    !IoC.LanguageIsEnglish
                    ? "Задание поверхности у типа выработки"
                    : "Setting the surface of airway type";
            }
        }

        protected override bool ExecuteInternal()
        {
            OldSurfaceTypeId = RibType.SurfaceTypeId;
            // Equality on Guid? treats null and null as equal, so setting no surface on a type
            // that has none is a no-op.
            if (OldSurfaceTypeId == NewSurfaceTypeId)
                return false;

            RibType.SurfaceTypeId = NewSurfaceTypeId;
            if (UpdateRibs)
                UpdateRibProps();

            return true;
        }

        private void UpdateRibProps()
        {
            _updatedRibs.Clear();
            // The ribs are copied to a list first, so the loop walks a fixed snapshot while
            // properties change.
            List<IRib> ribs = IoC.Scene.Ribs().ToList();
            for (int i = 0; i < ribs.Count; i++)
            {
                IRib rib = ribs[i];
                if (RibProperties.RibTypeId(rib) != RibType.Id)
                    continue;
                // Only ribs still using the type's previous surface follow the change. Example:
                // old S1, new S2; a rib of this type on S1 moves to S2, a rib on S3 keeps S3, and
                // a rib of another type is skipped.
                if (RibProperties.SurfaceTypeId(rib) != OldSurfaceTypeId)
                    continue;

                RibProperties.SetSurfaceTypeId(rib, NewSurfaceTypeId);
                _updatedRibs.Add(rib);
                IoC.Scene.RaiseVisualObjectChanged(rib);
            }
        }

        protected override void UndoInternal()
        {
            RibType.SurfaceTypeId = OldSurfaceTypeId;
            for (int i = 0; i < _updatedRibs.Count; i++)
            {
                IRib rib = _updatedRibs[i];
                RibProperties.SetSurfaceTypeId(rib, OldSurfaceTypeId);
                IoC.Scene.RaiseVisualObjectChanged(rib);
            }
        }
    }
}
