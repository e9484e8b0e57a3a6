/*
 * Shows a tick column for mine sections flagged as polluting the air that passes through them. The
 * column is visible only while the air-pollution display mode is enabled, and the flag is read
 * through the MineSection extension in MineSectionProperties.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
    class AirPollutionIndicator : MineSectionIndicatorBase
    {
        public static readonly Guid IdValue = new Guid("7a177694-f1e7-424d-bfb5-fa5aa3874d38");
        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Air pollution" : "Загрязнение проходящего воздуха";

        public override string ColumnHeader => IoC.LanguageIsEnglish ? "P" : "Загр.";

        public override double OrderIndex => 4;

        public override bool IsApplicable => IoC.MineSections.HasDisplayModeEnabled(DisplayAirPollutionMode.IdValue);

        /// <summary>
        /// Numeric form of the same flag: 1 when the section is flagged and 0 otherwise, so it is
        /// never null.
        /// </summary>
        protected override double? Value(MineSection mineSection) => mineSection.AirPollution() ? 1 : 0;

        public override string ValueStr(MineSection mineSection)
        {
            return mineSection.AirPollution() ? "✓" : "";
        }
    }
}
