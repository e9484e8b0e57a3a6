/*
 * Flags each visible rib item whose parsed start date is later than its parsed end date. It reads
 * IoC.Scene.VisibleRibItems() directly and compares each item only with itself, not with the rib
 * that holds it. Each flagged item becomes a VerificationItem that navigates to the item. The
 * count feeds CountInvalidObjects to rewrite ErrorText, and null is returned when nothing is
 * flagged.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace BRASAREX.SchemaEditor.Verification
{
    /// <summary>
    /// Правило верификации объектов на выработках, в которых дата появления больше даты исчезновения.
    /// </summary>
    public class RibItemsWithInvalidMilestoneRule : MilestonesRule
    {
        /// <summary>
        /// Write-only: each assignment rewrites ErrorText; the Russian form is "объекта" for
        /// exactly 1 and "объектов" for any other count.
        /// </summary>
        private int CountInvalidObjects
        {
            set
            {
                string objectDeclination = value == 1 ? "объекта" : "объектов";
                ErrorText = IoC.LanguageIsEnglish
                    ? $"{value} the object date of appearance is greater than the date of disappearance"
                    : $"У ({value}) {objectDeclination} дата появления больше даты исчезновения";
            }
        }
        /// <summary>
        /// Инициализирует экземпляр класса <see cref="RibItemsWithInvalidMilestoneRule"/>.
        /// </summary>
        public RibItemsWithInvalidMilestoneRule() : base()
        {
            CheckupType = CheckupType.Optional;
            IsAutoRule = false;
            TooltipText = IoC.LanguageIsEnglish
           ? "Incorrect lifetime of objects may affect the correctness of calculations and the display of the scheme."
           : "Неверное время жизни объектов может отразиться на корректности расчетов и отображении схемы.";
            ParentRuleType = nameof(SchemeAvailabilityRule);
        }
        /// <summary>
        /// Задает тексты ошибок в нарушении проверки.
        /// </summary>
        public override void SetupPendingErrorName()
        {
            // Generic text with no count; CountInvalidObjects replaces it when a run flags items.
            ErrorText = IoC.LanguageIsEnglish ? "The object has an incorrect lifetime" : "У объекта некорректное время жизни";
        }
        /// <summary>
        /// Проверяет соответствие объекта правилу.
        /// </summary>
        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            var items = new List<VerificationItem>();
            // The counter advances only for flagged items, so default names are numbered 1, 2, 3
            // among the offenders alone.
            var index = 1;
            foreach (var ribItem in IoC.Scene.VisibleRibItems())
            {
                var ribItemStartDate = CommonUtils.StringToDatetime(ribItem.StartDate);
                var ribItemEndDate = CommonUtils.StringToDatetime(ribItem.EndDate);
                // The comparison is strict, so an item whose start and end dates are equal passes.
                // Example: a start of 10 Mar and an end of 9 Mar is flagged.
                if (ribItemStartDate > ribItemEndDate)
                {
                    var defaultItemName = IoC.LanguageIsEnglish ? "Object " + index.ToString() : "Объект " + index.ToString();
                    // When the template's DisplayName is blank, the numbered default name is used
                    // instead; the action navigates to this specific ribItem.
                    var item = new VerificationItem(String.IsNullOrWhiteSpace(ribItem.Template.DisplayName) ? defaultItemName : ribItem.Template.DisplayName, null, ribItem.Id, () =>
                        new MoveToSelectedObjectsCommand(ribItem).Execute().Register()
                    );
                    items.Add(item);
                    index++;
                }
            }
            // Returning null means the rule found no violation.
            if (items.Any())
            {
                CountInvalidObjects = items.Count;
                return Task.FromResult(new Verifications(items.ToArray()));
            }
            return Task.FromResult((Verifications)null);
        }
    }
}
