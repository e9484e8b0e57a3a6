/*
 * Warning rule that finds leaf mine sections with no components for the air calculation. A section
 * counts as a leaf, which this code calls a layer, when no section names it as its parent. Leaves
 * for which MineSectionProps.Components yields nothing are each turned into a verification item
 * that opens the section's panel through the message mediator. ErrorText is rewritten with their
 * count, and when there are none the rule returns null.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using MessageService = BRASAREX.WelmeRen.Common.MessageService;
using BRASAREX.SchemeCheckup;

namespace BRASAREX
{
    /// <inheritdoc />
    /// <summary>
    /// Наличие участков, где нет факторов для расчета (могут отсутствовать: агенты, опасные факторы)
    /// </summary>
    public sealed class NoFactorsAirQuantityCalculationRule : AmountAirCalculationRule
    {
        /// <summary>
        /// Setter only: assigning the count rebuilds ErrorText, with the singular Russian word for
        /// exactly 1.
        /// </summary>
        private int NoFactorsCount
        {
            set
            {
                var sectionWord = value == 1 ? "участке" : "участках";
                ErrorText = IoC.LanguageIsEnglish
                    ? $"There are no factors for calculating the amount of air in ({value}) mine sections"
                    : $"Отсутствуют  факторы расчета количества воздуха на ({value}) {sectionWord}";
            }
        }
        public NoFactorsAirQuantityCalculationRule()
        {
            // Unlike the two Qmin rules, this one is a warning and is not an automatic rule.
            CheckupType = CheckupType.Warning;
            IsAutoRule = false;
            TooltipText = IoC.LanguageIsEnglish
                ? "Dangerous factors are necessary to calculate the amount of air."
                : "Опасные факторы необходимы для расчета количества воздуха.";
            // This initial text is replaced by SetupPendingErrorName or by the NoFactorsCount
            // setter before it is shown for a failure.
            ErrorText = IoC.LanguageIsEnglish ? "Layers are not used" : "Слои не используются";
            ParentRuleType = "NoMineSectionsRule";
        }
        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish
                ? "There are no factors for calculating the amount of air in mine section"
                : "Отсутствуют  факторы расчета количества воздуха на участке";
        }
        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = new CancellationToken())
        {
            var allSections = IoC.MineSections.Sections.ToArray();
            // For each section the whole array is scanned for a child, so the cost grows with the
            // square of the section count. Parent sections are skipped, and only their children
            // are checked.
            var layers = allSections.Where(x => allSections.All(y => y.ParentId != x.Id));
            // A leaf is reported when its component sequence is empty.
            var minseWithoutComponent = layers.Where(c => !AirRequirements.MineSectionProps.Components(c).Any()).ToArray();

            if (minseWithoutComponent.Any())
            {
                NoFactorsCount = minseWithoutComponent.Length;
                var sectionVerificationList = new System.Collections.Generic.List<VerificationItem>();
                foreach (var sectionsWithoutComponent in minseWithoutComponent)
                {
                    var verificationItem = new VerificationItem(sectionsWithoutComponent.DisplayName, null, sectionsWithoutComponent.Id,
                        () => { IoC.MessageMediator.Send(new MessageService.ShowMineSectionPanelMessage(sectionsWithoutComponent.Id)); });
                    sectionVerificationList.Add(verificationItem);
                }
                return Task.FromResult(new Verifications(sectionVerificationList.ToArray()));
            }
            return Task.FromResult<Verifications>(null);
        }
    }
}
