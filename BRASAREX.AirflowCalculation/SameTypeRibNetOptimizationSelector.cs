/*
 * Lets a rib-net optimization merge two ribs only when both have the same rib type. It also
 * provides a display name in English or Russian, depending on the active language, and a fixed
 * ordering index.
 */
namespace BRASAREX.AirflowCalculation
{
    using System;
    using BRASAREX.AirflowProperties;
    using BRASAREX.WelmeRen.Common;


    internal class SameTypeRibNetOptimizationSelector : IRibNetOptimizationRibSelector
    {

        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Preserve airway types" : "Сохранять тип выработок"; }
        }

        public double OrderIndex
        {
            get { return 3; }
        }

        public bool RibsCanBeMerged(IRib mainRib, IRib attachedRib)
        {
            // Both ribs are required, and a null argument throws before any type lookup.
            if (mainRib == null)
            {
                throw new ArgumentNullException("mainRib");
            }
            if (attachedRib == null)
            {
                throw new ArgumentNullException("attachedRib");
            }
            //
            Guid? mainRibTypeId = mainRib.RibTypeId();
            Guid? attachedRibTypeId = attachedRib.RibTypeId();
            // Two untyped ribs may merge. If only one of them has a type, the Nullable comparison
            // below returns false.
            if (mainRibTypeId == null && attachedRibTypeId == null)
            {
                return true;
            }

            return (mainRibTypeId == attachedRibTypeId);
        }
    }
}
