/*
 * Declares the display mode that enables the recirculated-airflow column, since
 * RecirculationIndicator.IsApplicable checks this IdValue. Name and description are picked in
 * English or Russian by the interface language.
 */
using BRASAREX.AirflowCalculation;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class DisplayRecirculationMode : CalculatedQDisplayMode
    {
        public const string DisplayNameRu = "Рециркуляция";
        public const string DisplayNameEn = "Recirculation";
        public static readonly System.Guid IdValue = new System.Guid("6157f3a1-50f0-4428-a573-a5ebf1f36c7f");

        public override System.Guid Id => IdValue;
        /// <summary>
        /// A fixed literal, so repeated reads compare equal even though a new Guid is built each
        /// time.
        /// </summary>
        public override System.Guid ExclusiveTokenId => new System.Guid("4a6fe418-4b8d-4c91-a6db-78bf9f7fad41");

        public override string DisplayName => IoC.LanguageIsEnglish ? DisplayNameEn : DisplayNameRu;

        public override string Description =>
            IoC.LanguageIsEnglish ? 
                "Displays the airflow from recirculation." :            
                "Отображение расхода модельного воздуха, поступающего в результате рециркуляции.";
    }
}
