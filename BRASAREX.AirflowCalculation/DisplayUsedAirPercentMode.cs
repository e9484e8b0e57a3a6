/*
 * Declares the display mode that enables the used-air percentage column, because
 * UsedAirPercentIndicator.IsApplicable checks this IdValue among the enabled modes. Its text
 * follows IoC.LanguageIsEnglish.
 */
using BRASAREX.AirflowCalculation;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class DisplayUsedAirPercentMode : CalculatedQDisplayMode
    {
        public const string DisplayNameRu = "Использованный воздух (%)";
        public const string DisplayNameEn = "Used air (%)";
        public static readonly System.Guid IdValue = new System.Guid("3e62f611-ff55-45cb-ab03-77f9fa931839");

        public override System.Guid Id => IdValue;
        /// <summary>
        /// Has its own literal, separate from the used-air volume mode, and yields the same value
        /// on every read.
        /// </summary>
        public override System.Guid ExclusiveTokenId => new System.Guid("b7e37bf0-5782-4537-b663-0ad92ad96966");

        public override string DisplayName => IoC.LanguageIsEnglish ? DisplayNameEn : DisplayNameRu;

        public override string Description =>
            IoC.LanguageIsEnglish ?
                "Displays the percentage of input air from other mine sections." :
                "Отображение процента использованного воздуха, поступающего от других участков рудника.";
    }
}
