
/*
 * Verification rule that reports the mine sections whose computed required air exceeds the air
 * recorded as entering them. For each section it runs MineSectionCalculation.Calculate and
 * compares the resulting MaxQ with the number stored in the section's "Air.IntakeQ" custom field,
 * parsed with the invariant culture. Each failing section becomes a verification item whose action
 * asks the message mediator to show that section's panel. The error text is rewritten to include
 * the number of failing sections, and when none fail the rule returns a null result.
 */
using MessageService = BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX
{
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.SchemeCheckup;

    /// <inheritdoc />
    /// <summary>
    /// Наличие участков, на которых воздуха поступает меньше рассчитанного
    /// (воздух, содержащийся в параметрах участка Air.IntakeQ (интенсивность входящего потока воздуха))
    /// </summary>
    public class MineSectionsWithoutCertainQminRule : AmountAirCalculationRule
    {
        /// <summary>
        /// Setter only: assigning the count rebuilds ErrorText. Exactly 1 picks the singular
        /// Russian word and any other count picks the plural.
        /// </summary>
        private int MineSectionsWithoutQminCount
        {
            set
            {
                var sectionWord = value == 1 ? "участке" : "участках";
                ErrorText = IoC.LanguageIsEnglish
                    ? $"Not enough air in ({value}) mine sections"
                    : $"На ({value}) {sectionWord} не хватает воздуха";
            }
        }
        public MineSectionsWithoutCertainQminRule()
        {
            CheckupType = CheckupType.Error;
            IsAutoRule = true;
            TooltipText = IoC.LanguageIsEnglish
                ? "The required amount of air should not be lower than that entering the mine section"
                : "Требуемое количество воздуха не должно быть ниже входящего на участок";
            // Places this rule under the rule type named here, which matches the class name of
            // MineSectionsWithoutQminRule.
            ParentRuleType = "MineSectionsWithoutQminRule";
        }
        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish
                ? "Not enough air in mine section"
                : "На участке не хватает воздуха";
        }
        /// <summary>Проверить</summary>
        /// <param name="token"></param>
        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = new CancellationToken())
        {
            var minseWithoutQminAll = IoC.MineSections.Sections.ToArray();
            var minseWithoutQmin = minseWithoutQminAll.Where(s =>
            {
                var calcParams = new AirRequirements.MineSectionCalculation();
                // A new calculator is created for each section, so no state is carried from one
                // section to the next.
                var ms = calcParams.Calculate(s, false);
                var qmin = ms.MaxQ;
                var qText = s.CustomFields["Air.IntakeQ"];
                // An empty or missing text counts as zero intake, so any section with a positive
                // requirement is reported. Text that is not a number makes double.Parse throw
                // FormatException.
                double qfact = !string.IsNullOrEmpty(qText) ? double.Parse(qText, NumberFormatInfo.InvariantInfo) : 0;
                // The comparison is strict: requirement 12.5 with intake "10" is reported, while
                // equal values pass.
                return qmin > qfact;
            }).ToArray();

            if (minseWithoutQmin.Any())
            {
                // передавать в правило кол-во участков без qmin
                MineSectionsWithoutQminCount = minseWithoutQmin.Length;

                var sectionVerificationList = new System.Collections.Generic.List<VerificationItem>();
                foreach (var sectionWithoutQmin in minseWithoutQmin)
                {
                    // Since C# 5 each foreach iteration has its own variable, so every item's
                    // action opens its own section's panel.
                    var verificationItem = new VerificationItem(sectionWithoutQmin.DisplayName, null, sectionWithoutQmin.Id, () => { IoC.MessageMediator.Send(new MessageService.ShowMineSectionPanelMessage(sectionWithoutQmin.Id)); });
                    sectionVerificationList.Add(verificationItem);
                }
                return Task.FromResult(new Verifications(sectionVerificationList.ToArray()));
            }
            // A null result, not an empty Verifications, is what this rule returns when every
            // section passes.
            return Task.FromResult<Verifications>(null);
        }
    }
}
