/*
 * Path-selection algorithm used for measuring: it only displays the selected path's total length,
 * formatted with the rib length quantity's display value and unit, and keeps the base finish
 * behaviour.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class ViewPathLengthAlgorithm : SelectPathAlgorithm
    {
        public static readonly Guid IdValue = new Guid("62b6d7f1-0ae5-4fab-96f7-8da8c058bee0");
        public override Guid Id => IdValue;
        public override string Name => IoC.LanguageIsEnglish ? "Measuring Distance" : "Измерение растояния";

        protected override string CurrentPathValue =>
            $"{IoC.UnitDisplayValueStr(RibLengthQuantity.IdValue, PathLength())} {IoC.UnitStr(RibLengthQuantity.IdValue)}";

        /// <summary>
        /// Same rule as SelectPathOnSchemaAlgorithm.PathLength: a null or single-rib path reports
        /// 0, and otherwise the real lengths of the ribs are summed.
        /// </summary>
        private double PathLength()
        {
            if (SelectedPath == null || SelectedPath.Ribs.Count == 1)
                return 0;
            return SelectedPath.Ribs.Sum(r => r.RealLength());
        }
    }
}
