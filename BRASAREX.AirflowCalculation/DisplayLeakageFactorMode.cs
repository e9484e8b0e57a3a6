/*
 * Declares the display mode that switches on the leakage-factor column, because
 * LeakageFactorIndicator.IsApplicable checks whether this IdValue is enabled. The name and
 * description come in English or Russian, following the interface language.
 */
using BRASAREX.AirflowCalculation;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class DisplayLeakageFactorMode : CalculatedQDisplayMode
    {
        public const string DisplayNameRu = "Коэффициенты утечек";
        public const string DisplayNameEn = "Leakage factors";
        public static readonly System.Guid IdValue = new System.Guid("51a6c7d4-2256-4df3-8398-51318aaf5a06");

        public override System.Guid Id => IdValue;
        /// <summary>
        /// Built anew on each read but from a fixed literal, so every read yields the same token
        /// id.
        /// </summary>
        public override System.Guid ExclusiveTokenId => new System.Guid("d654b1f0-c624-44fc-bcef-01f5361e6d78");

        public override string DisplayName => IoC.LanguageIsEnglish ? DisplayNameEn : DisplayNameRu;

        public override string Description =>
            IoC.LanguageIsEnglish ? 
                "Displays mine sections' leakage factors based on the calculated airflow." :
                "Отображение коэффициентов утечек у участков рудника, рассчитанных на основе модельных расходов.";
    }
}
