/*
 * Hides stations that are not used unless the not-used stations display mode is on. IsApplicable
 * restricts this template to rib items whose template has the station property.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class StationVisibilityTemplate : IVisualObjectVisilibityTemplate
    {
        public double OrderIndex
        {
            get { return 10;  }
        }

        public bool IsApplicable(IVisualObject visualObject)
        {
            if (!(visualObject is IRibItem ribItem)) return false;
            if (!ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty)) return false;

            return true;
        }

        public bool CheckVisibility(IVisualObject visualObject)
        {
            // Anything that is not a station stays visible, and with the mode on, every station
            // stays visible too.
            if (!(visualObject is IRibItem ribItem)) return true;
            if (!ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty)) return true;

            if (IoC.Scene.HasDisplayModeEnabled(DisplayNotUsedStationsMode.ModeId)) return true;
            return RibItemProperties.StationIsUsed(ribItem);
        }
    }
}
