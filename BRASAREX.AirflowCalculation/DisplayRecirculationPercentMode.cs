/*
 * Declares the display mode that enables the recirculation-percentage column, which
 * RecirculationPercentIndicator.IsApplicable tests through this IdValue. The texts are chosen by
 * IoC.LanguageIsEnglish.
 */
using BRASAREX.AirflowCalculation;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class DisplayRecirculationPercentMode : CalculatedQDisplayMode
    {
        public const string DisplayNameRu = "Рециркуляция (%)";
        public const string DisplayNameEn = "Recirculation (%)";
        public static readonly System.Guid IdValue = new System.Guid("90a8bb21-c757-499e-ba68-5227edd905cb");

        public override System.Guid Id => IdValue;
        /// <summary>
        /// Distinct from the token of the plain recirculation mode, and the same value on every
        /// read.
        /// </summary>
        public override System.Guid ExclusiveTokenId => new System.Guid("71deefcc-e8f8-436c-905e-371d46f7af3c");

        public override string DisplayName => IoC.LanguageIsEnglish ? DisplayNameEn : DisplayNameRu;

        public override string Description =>
            IoC.LanguageIsEnglish ?
                "Displays the percentage of airflow from recirculation." :
                "Отображение процента модельного воздуха, поступающего в результате рециркуляции.";
    }
}
