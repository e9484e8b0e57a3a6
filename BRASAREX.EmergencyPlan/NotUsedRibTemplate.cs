/*
 * Hides any rib that has no painting position unless the not-used-rib display mode is on; it
 * applies only to ribs, and other objects stay visible.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class NotUsedRibTemplate : IVisualObjectVisilibityTemplate
    {
        public double OrderIndex => 1;

        public bool IsApplicable(IVisualObject visualObject)
        {
            if (!(visualObject is IRib)) return false;          
            return true;
        }

        public bool CheckVisibility(IVisualObject visualObject)
        {
            if (!(visualObject is IRib rib)) return true;           
            return RibProperties.PaintingPosition(rib) != null ||IoC.Scene.HasDisplayModeEnabled(DisplayNotUsedRibMode.ModeId);
        }
    }
}
