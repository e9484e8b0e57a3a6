/*
 * Keeps booster fans' recirculation contour lists consistent when a rib is deleted. Delete removes
 * the rib's id from each booster fan whose removal call reports true and remembers those fans and
 * the rib; Restore adds the id back to just those fans. The instance holds this state between the
 * two calls, and CreateNew hands out a fresh handler so separate deletions do not share it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class RibDeleteHandler : IVisualObjectDeleteHandler
    {
        private IRib _rib;
        private IList<IRibItem> _targetVents;

        public double Priority
        { get { return 2.0; } }

        public bool IsForInnerSelection
        { get { return false; } }


        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is IRib;
        }
        
        public bool Delete(IVisualObject visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException("visualObject");
            }
            _rib = visualObject as IRib;
            if (_rib == null)
            {
                return false;
            }

            var fans = IoC.Scene.RibItems().Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsBoosterFanProperty)).ToList();
            _targetVents = new List<IRibItem>();
            for (int i = 0; i < fans.Count; i++)
            {
                var fan = fans[i];
                // Only fans whose removal returns true are recorded, so Restore re-adds the id
                // only to them.
                if (FanProperties.RemoveRecirculationContourRibId(fan, _rib.Id))
                {
                    _targetVents.Add(fan);
                }
            }

            return true;
        }

        public void Restore()
        {
            // Without a prior Delete of a rib there is nothing to restore.
            if (_rib == null)
            {
                return;
            }
            for (int i = 0; i < _targetVents.Count; i++)
            {
                var vent = _targetVents[i];
                FanProperties.AddRecirculationContourRibId(vent, _rib.Id);
            }
        }


        public IVisualObjectDeleteHandler CreateNew()
        {
            return new RibDeleteHandler();
        }
    }
}
