/*
 * Decides whether two ribs may be merged during network optimization by comparing their
 * cross-sectional areas, allowing the merge only when they differ by less than 0.01; for example,
 * areas 4.005 and 4.012 differ by 0.007 and merge, while 4.00 and 4.02 do not.
 */
namespace BRASAREX.AirflowCalculation
{
    using System;
    using BRASAREX.AirflowProperties;
    using BRASAREX.WelmeRen.Common;


    internal class SameRibCrossAreaNetOptimizationSelector : IRibNetOptimizationRibSelector
    {

        public string DisplayName
        {
            // Returns the English label when the language flag is set, otherwise the Russian one.
            get { return IoC.LanguageIsEnglish ? "Preserve cross-sectional areas" : "Сохранять площадь поперечного сечения"; }
        }

        public double OrderIndex
        {
            get { return 5; }
        }

        /// <summary>
        /// Both ribs are required; a null argument throws ArgumentNullException.
        /// </summary>
        public bool RibsCanBeMerged(IRib mainRib, IRib attachedRib)
        {
            if (mainRib == null)
            {
                throw new ArgumentNullException("mainRib");
            }
            if (attachedRib == null)
            {
                throw new ArgumentNullException("attachedRib");
            }
            //
            bool crossAreaMatches = (Math.Abs(mainRib.CrossSectionArea() - attachedRib.CrossSectionArea()) < 0.01);
            //
            return crossAreaMatches;
        }
    }
}
