/*
 * Declares the display mode that enables the used-air volume column: UsedAirIndicator.IsApplicable
 * checks this IdValue. The display name and description switch between English and Russian.
 */
using BRASAREX.AirflowCalculation;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class DisplayUsedAirMode : CalculatedQDisplayMode
    {
        public const string DisplayNameRu = "Использованный воздух";
        public const string DisplayNameEn = "Used air";
        public static readonly System.Guid IdValue = new System.Guid("b22d1432-1570-4362-8926-4385bfa3ab15");

        public override System.Guid Id => IdValue;
        /// <summary>
        /// Rebuilt on every read from one literal, so it never changes between calls.
        /// </summary>
        public override System.Guid ExclusiveTokenId => new System.Guid("53a3f443-472e-422a-9b69-7e102edb8aa1");

        public override string DisplayName => IoC.LanguageIsEnglish ? DisplayNameEn : DisplayNameRu;

        public override string Description =>
            IoC.LanguageIsEnglish ? 
                "Displays the input airflow from other mine sections." :
                "Отображение расхода использованного воздуха, поступающего от других участков рудника.";
    }
}
