/*
 * Shared base for heat and gas source templates. It assigns them to the heat-and-gas creation mode
 * and category, and, unless the item is disabled, enables the schedule and heat-and-gas-release
 * properties. In heat-model view it hides a source when the current model schedules other objects
 * but not this one.
 */
using System;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal abstract class HeatModelSource : RibItemTemplateBase
    {
        public override Guid? CreationModeId => HeatAndGasReleaseDisplayModeId;

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HeatAndGasSourcesId);

        public override bool HasPropertyEnabled(string propertyName)
        {
            // Disabled items report no enabled property, not even the two always-on ones below.
            if (IsDisabled) return false;

            if (propertyName == "HasSchedule")
                return true;

            if (propertyName == IsHeatAndGasReleaseProperty)
                return true;

            return base.HasPropertyEnabled(propertyName);
        }

        public override bool IsVisible
        {
            get
            {
                if (IoC.Scene.HasDisplayModeEnabled(HeatModelViewMode.ModeId))
                {
                    var model = HeatModelResults.CurrentHeatModel;
                    // If the model has no schedules at all, every source stays visible; otherwise
                    // only sources whose RibItem.Id is targeted by some schedule stay visible.
                    if (model != null
                        && model.SourceSchedules.Any()
                        && !model.SourceSchedules.Any(s => s.TargetObjectId == RibItem.Id))
                    {
                        return false;
                    }
                }

                return base.IsVisible;
            }
        }
    }
}
