/*
 * Checkup category for SchemeBuildingRule rules, with a name chosen by IoC.Language.IsEnglish; all
 * behavior is inherited from CheckupCategory.
 */
namespace BRASAREX
{
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.WelmeRen.Common.Annotations;

    public sealed class SchemeBuildingCheckupCategory : CheckupCategory<SchemeCheckup.SchemeBuildingRule>
    {
        public SchemeBuildingCheckupCategory([NotNull] SchemeCheckup.SchemeBuildingRule[] checkupRules) : base(
            checkupRules, IoC.Language.IsEnglish ? "Scheme building" : "Построение схемы")
        {
        }
    }
}
