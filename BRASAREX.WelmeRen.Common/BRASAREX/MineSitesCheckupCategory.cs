/*
 * Checkup category for MineSitesRule rules, with a name chosen by IoC.Language.IsEnglish; behavior
 * is inherited from CheckupCategory.
 */
namespace BRASAREX
{
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.WelmeRen.Common.Annotations;

    public sealed class MineSitesCheckupCategory : CheckupCategory<SchemeCheckup.MineSitesRule>
    {
        public MineSitesCheckupCategory([NotNull] SchemeCheckup.MineSitesRule[] checkupRules) : base(
            checkupRules, IoC.Language.IsEnglish ? "Mine sites" : "Участки рудника")
        {
        }
    }
}
