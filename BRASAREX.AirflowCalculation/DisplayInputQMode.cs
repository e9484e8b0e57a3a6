using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Display mode that makes the intake air quantity column available; InputQIndicator is
    /// applicable only while this mode's IdValue is enabled.
    /// </summary>
    class DisplayInputQMode : CalculatedQDisplayMode
    {
        public static readonly System.Guid IdValue = new System.Guid("5d0e7c2a-3f4b-4b8e-9a61-2c7f0e9d4a13");

        public override System.Guid Id => IdValue;
        public override System.Guid ExclusiveTokenId => new System.Guid("b7e37bf0-5782-4537-b663-0ad92ad96966");

        public override string DisplayName => IoC.LanguageIsEnglish ? "Intake air quantities" : "Входящие расходы";

        public override string Description =>
            IoC.LanguageIsEnglish ?
                "Displays mine sections' total intake airflow." :
                "Отображение суммарных входящих расходов у участков рудника.";
    }
}
