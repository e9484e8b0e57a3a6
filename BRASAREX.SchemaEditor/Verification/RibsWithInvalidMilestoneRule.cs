/*
 * Flags each visible rib whose parsed start date is later than its parsed end date. Each flagged
 * rib becomes one VerificationItem that navigates to the rib. The count goes into
 * CountInvalidObjects to rewrite ErrorText, and null is returned when nothing is flagged.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace BRASAREX.SchemaEditor.Verification
{
    /// <summary>
    /// Правило верификации выработок, в которых дата появления больше даты исчезновения.
    /// </summary>
    public class RibsWithInvalidMilestoneRule : MilestonesRule
    {
        /// <summary>
        /// Write-only: each assignment rewrites ErrorText; the Russian form is "выработки" for
        /// exactly 1 and "выработок" for any other count.
        /// </summary>
        private int CountInvalidObjects
        {
            set
            {
                string objectDeclination = value == 1 ? "выработки" : "выработок";
                ErrorText = IoC.LanguageIsEnglish 
                    ? $"{value} the rib date of appearance is greater than the date of disappearance"
                    : $"У ({value}) {objectDeclination} дата появления больше даты исчезновения";
            }
        }
        /// <summary>
        /// Инициализирует экземпляр класса <see cref="RibsWithInvalidMilestoneRule"/>.
        /// </summary>
        public RibsWithInvalidMilestoneRule() : base()
        {
            // The rule is optional and has IsAutoRule off; its parent rule is named by the string
            // from nameof(SchemeAvailabilityRule).
            CheckupType = CheckupType.Optional;
            IsAutoRule = false;
            TooltipText = IoC.LanguageIsEnglish 
                ? "Incorrect lifetime of ribs may affect the correctness of calculations and the display of the scheme."
                : "Неверное время жизни выработок может отразиться на корректности расчетов и отображении схемы.";
            ParentRuleType = nameof(SchemeAvailabilityRule);
        }
        /// <summary>
        /// Задает тексты ошибок в нарушении проверки.
        /// </summary>
        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish ? "The rib has an incorrect lifetime" : "У выработки некорректное время жизни";
        }
        /// <summary>
        /// Проверяет соответствие объекта правилу.
        /// </summary>
        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            var items = new List<VerificationItem>();
            // Only visible ribs are examined.
            foreach (var rib in IoC.Scene.VisibleRibs())
            {
                var startDate = CommonUtils.StringToDatetime(rib.StartDate);
                var endDate = CommonUtils.StringToDatetime(rib.EndDate);
                // The comparison is strict, so equal dates pass. Example: a start of 5 Apr and an
                // end of 4 Apr is flagged; 5 Apr to 5 Apr is not.
                if (startDate > endDate)
                {
                    // The label is a prefix plus DisplayName with no numbered fallback, so a rib
                    // with a blank DisplayName is labelled by the prefix alone.
                    VerificationItem item = new VerificationItem((IoC.LanguageIsEnglish ? "Rib " : "Выработка ") + rib.DisplayName, null, rib.Id, () =>
                        new MoveToSelectedObjectsCommand(rib).Execute().Register()
                    );
                    items.Add(item);
                }
            }
            // A null result means the rule found no violation.
            if (items.Any())
            {
                CountInvalidObjects = items.Count;
                return Task.FromResult(new Verifications(items.ToArray()));
            }
            return Task.FromResult((Verifications)null);
        }
    }
}
