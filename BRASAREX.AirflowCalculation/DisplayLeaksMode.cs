/*
 * Declares the display mode that turns on the leaks column: LeaksIndicator.IsApplicable looks up
 * this IdValue among the enabled modes. Its text switches between English and Russian with
 * IoC.LanguageIsEnglish.
 */
using BRASAREX.AirflowCalculation;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class DisplayLeaksMode : CalculatedQDisplayMode
    {
        public const string DisplayNameRu = "Утечки";
        public const string DisplayNameEn = "Leakages";
        public static readonly System.Guid IdValue = new System.Guid("f914d5ce-4293-46e6-82f6-b331cc5fdd21");

        public override System.Guid Id => IdValue;
        /// <summary>
        /// Each display mode here carries its own token literal, and it is recreated on every read
        /// with the same value.
        /// </summary>
        public override System.Guid ExclusiveTokenId => new System.Guid("cdcbb0ca-7acc-4bb1-8dc7-9314e89a0d02");

        public override string DisplayName => IoC.LanguageIsEnglish ? DisplayNameEn : DisplayNameRu;

        public override string Description =>
            IoC.LanguageIsEnglish ? 
                "Displays mine sections' leakages based on the calculated airflow." :
                "Отображение утечек у участков рудника, рассчитанных на основе модельных расходов.";
    }
}
