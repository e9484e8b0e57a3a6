/*
 * Enables its RibWithRedAuraTemplate base for ribs that carry more than one station item, while
 * that display mode is on.
 */
using System;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class RibsWithTwoStationsTemplate : RibWithRedAuraTemplate
    {
        public static bool RibWithTwoOrMoreStations(IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }
            // Counts the rib items whose template has the station property; two or more return
            // true.
            return rib.Items.Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty)).Count() > 1;
        }

        protected override bool IsEnabled(IRib rib)
        {

            if (!IoC.Scene.HasDisplayModeEnabled(DisplayRibsWithTwoStationsMode.ModeId))
            {
                return false;
            }
            return RibWithTwoOrMoreStations(rib);
        }
    }
}
