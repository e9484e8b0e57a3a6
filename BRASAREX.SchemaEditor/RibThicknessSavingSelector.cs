/*
 * Network optimisation rib selector that lets two workings merge only when their thicknesses match
 * within 0.01. A null rib on either side throws ArgumentNullException.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Слияние допускается только для выработок одинаковой толщины
    /// </summary>
    internal class RibThicknessSavingSelector : IRibNetOptimizationRibSelector
    {
        public string DisplayName => IoC.LanguageIsEnglish
            ? "Preserve thicknesses"
            : "Сохранять толщину выработок";

        public double OrderIndex => 2;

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

            // Example: 1.200 and 1.205 differ by 0.005 and may merge, while 1.20 and 1.25 differ
            // by 0.05 and may not.
            return Math.Abs(mainRib.Thickness - attachedRib.Thickness) < 0.01;
        }
    }
}
