/*
 * Checkup category for ModelBuildingRule rules, with a name chosen by IoC.Language.IsEnglish; all
 * behavior is inherited from CheckupCategory.
 */
namespace BRASAREX
{
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.WelmeRen.Common.Annotations;

    public sealed class ModelBuildingCheckupCategory : CheckupCategory<SchemeCheckup.ModelBuildingRule>
    {
        public ModelBuildingCheckupCategory([NotNull] SchemeCheckup.ModelBuildingRule[] checkupRules) : base(
            checkupRules, IoC.Language.IsEnglish ? "Model building" : "Построение модели")
        {
        }
    }
}
