using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Display mode that makes the air pollution column available; AirPollutionIndicator is
    /// applicable only while this mode's IdValue is enabled.
    /// </summary>
    class DisplayAirPollutionMode : CalculatedQDisplayMode
    {
        public static readonly System.Guid IdValue = new System.Guid("0b8c6f4e-91d2-4c57-a3e8-6f15d2b7c940");

        public override System.Guid Id => IdValue;
        public override System.Guid ExclusiveTokenId => new System.Guid("b7e37bf0-5782-4537-b663-0ad92ad96966");

        public override string DisplayName => IoC.LanguageIsEnglish ? "Air pollution" : "Загрязнение проходящего воздуха";

        public override string Description =>
            IoC.LanguageIsEnglish ?
                "Displays whether the air passing through mine sections is polluted." :
                "Отображение загрязнения воздуха, проходящего через участки рудника.";
    }
}
