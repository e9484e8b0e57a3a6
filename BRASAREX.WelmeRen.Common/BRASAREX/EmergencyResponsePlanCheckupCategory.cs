/*
 * Checkup category for EmergencyResponsePlanRule rules, named in English or Russian at
 * construction from IoC.Language.IsEnglish; all checking comes from CheckupCategory.
 */
namespace BRASAREX
{
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.WelmeRen.Common.Annotations;

    public sealed class EmergencyResponsePlanCheckupCategory :
        CheckupCategory<SchemeCheckup.EmergencyResponsePlanRule>
    {
        public EmergencyResponsePlanCheckupCategory([NotNull] SchemeCheckup.EmergencyResponsePlanRule[] checkupRulese) :
            base(checkupRulese, IoC.Language.IsEnglish ? "Development of an emergency response plan" : "Разработка плана ликвидации аварий")
        {
        }
    }
}
