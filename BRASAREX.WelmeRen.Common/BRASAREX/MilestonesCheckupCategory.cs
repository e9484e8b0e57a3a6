/*
 * Checkup category for MilestonesRule rules, with a name chosen by IoC.Language.IsEnglish;
 * behavior is inherited from CheckupCategory.
 */
namespace BRASAREX
{
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.WelmeRen.Common.Annotations;

    public sealed class MilestonesCheckupCategory : CheckupCategory<SchemeCheckup.MilestonesRule>
    {
        public MilestonesCheckupCategory([NotNull] SchemeCheckup.MilestonesRule[] checkupRules) : base(
            checkupRules, IoC.Language.IsEnglish ? "Milestones" : "Этапы развития")
        {
        }
    }
}
