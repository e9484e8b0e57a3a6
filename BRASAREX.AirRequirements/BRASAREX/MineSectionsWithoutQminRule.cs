
/*
 * Verification rule that reports every mine section whose calculated required air is zero, meaning
 * no requirement was set or calculated for it. Each section is run through
 * MineSectionCalculation.Calculate, and its MaxQ is tested for zero. Failing sections become
 * verification items that send a message to show the section's panel. The count of failing
 * sections is written into ErrorText through a setter-only property, and when no section fails the
 * rule returns a null result.
 */
using MessageService = BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.SchemeCheckup;

    /// <inheritdoc />
    /// <summary>
    /// Наличие участков, на которых требуемый расход воздуха не задан
    /// (требуемый расход воздуха определяет факторы по распределению воздуха (выбранный метод расчета количества воздуха))
    /// </summary>
    public class MineSectionsWithoutQminRule : AmountAirCalculationRule
    {
        /// <summary>
        /// Setter only: assigning the count rewrites ErrorText with that number. The count 1
        /// selects the singular Russian word.
        /// </summary>
        private int MineSectionsWithoutQminCount
        {
            set
            {
                var sectionWord = value == 1 ? "участке" : "участках";
                ErrorText = IoC.LanguageIsEnglish
                    ? $"Required air consumption is not specified for ({value}) mine sections"
                    : $"На ({value}) {sectionWord} не задан требуемый расход";
            }
        }

        public MineSectionsWithoutQminRule()
        {
            // Marked as an error and as an automatic rule, unlike the factor-presence rule, which
            // is a non-automatic warning.
            CheckupType = CheckupType.Error;
            IsAutoRule = true;
            TooltipText = IoC.LanguageIsEnglish
                ? "On the site there can not be a zero value of the required amount of air. It must be set manually, or calculate the amount of air"
                : "На участке не может быть нулевое значение требуемого количества воздуха. Его необходимо задать вручную, либо произвести расчет количества воздуха";
            // Files this rule under the rule type named here in the checkup hierarchy.
            ParentRuleType = "NoMineSectionsRule";
        }
        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish
                ? "Required air consumption is not specified for mine sections"
                : "На участке не задан требуемый расход";
        }
        /// <summary>Проверить</summary>
        /// <param name="token"></param>
        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = new CancellationToken())
        {
            var minseWithoutQminAll = IoC.MineSections.Sections.ToArray();
            var minseWithoutQmin = minseWithoutQminAll.Where(s =>
            {
                var calcParams = new AirRequirements.MineSectionCalculation();
                // The same calculation as MineSectionsWithoutCertainQminRule is repeated here for
                // each section, with a fresh calculator per section.
                var ms = calcParams.Calculate(s, false);
                var qmin = ms.MaxQ;
                // True only for a MaxQ of exactly zero, positive or negative. A NaN fails the
                // comparison, so such a section is not reported.
                return Math.Abs(qmin) <= 0;
            }).ToArray();

            if (minseWithoutQmin.Any())
            {
                // передавать в правило кол-во участков без qtr
                MineSectionsWithoutQminCount = minseWithoutQmin.Length;

                // сформировать список ошибок и отобразить его
                var sectionVerificationList = new System.Collections.Generic.List<VerificationItem>();
                foreach (var sectionWithoutQmin in minseWithoutQmin)
                {
                    // Each iteration captures its own loop variable, so every item's action
                    // targets its own section id.
                    var verificationItem = new VerificationItem(sectionWithoutQmin.DisplayName, null, sectionWithoutQmin.Id, () => { IoC.MessageMediator.Send(new MessageService.ShowMineSectionPanelMessage(sectionWithoutQmin.Id)); });
                    sectionVerificationList.Add(verificationItem);
                }

                return Task.FromResult(new Verifications(sectionVerificationList.ToArray()));
            }
            // When nothing fails the rule returns null instead of an empty Verifications.
            return Task.FromResult<Verifications>(null);
        }
    }
}
