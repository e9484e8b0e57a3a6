/*
 * Checkup category for ModelingRule rules, with a name chosen by IoC.Language.IsEnglish; behavior
 * is inherited from CheckupCategory.
 */
namespace BRASAREX
{
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.WelmeRen.Common.Annotations;

    public sealed class ModelingCheckupCategory : CheckupCategory<SchemeCheckup.ModelingRule>
    {
        public ModelingCheckupCategory([NotNull] SchemeCheckup.ModelingRule[] checkupRules) : base(
            checkupRules, IoC.Language.IsEnglish ? "Modeling" : "Моделирование")
        {
        }
    }
}
