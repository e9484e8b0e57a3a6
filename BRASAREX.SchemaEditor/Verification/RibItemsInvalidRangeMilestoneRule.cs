/*
 * Reports every item on a visible rib whose start or end date falls outside that rib's own
 * start–end range. VerifyInternalAsync walks the visible ribs and then the items of each rib, and
 * parses every date string with CommonUtils.StringToDatetime. It builds one VerificationItem per
 * offending item, and that item's action moves the view to the item. When anything is found, the
 * count goes into CountInvalidObjects, which rewrites ErrorText, and the items are returned as
 * Verifications; otherwise the task result is null.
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
    /// Правило верификации диапазона времени жизни объектов на выработках.
    /// </summary>
    public class RibItemsInvalidRangeMilestoneRule : MilestonesRule
    {
        /// <summary>
        /// Write-only: each assignment rebuilds ErrorText around the count. The Russian text uses
        /// "объекта" only for exactly 1, so counts such as 2 or 5 both get "объектов".
        /// </summary>
        private int CountInvalidObjects
        {
            set
            {
                string objectDeclination = value == 1 ? "объекта" : "объектов";
                ErrorText = IoC.LanguageIsEnglish
                    ? $"{value} object, the lifetime goes beyond the range of the lifetime of the rib"
                    : $"У ({value}) {objectDeclination} время жизни выходит за диапазон времени жизни выработки";
            }
        }
        /// <summary>
        /// Инициализирует экземпляр класса <see cref="RibItemsInvalidRangeMilestoneRule"/>.
        /// </summary>
        public RibItemsInvalidRangeMilestoneRule() : base()
        {
            // The rule is optional and has IsAutoRule off. The parent rule is named by the string
            // from nameof(SchemeAvailabilityRule), not by a type reference.
            CheckupType = CheckupType.Optional;
            IsAutoRule = false;
            TooltipText = IoC.LanguageIsEnglish
           ? "The output of the lifetime of an object beyond the lifetime rib of the output can lead to errors when working with milestones."
           : "Выход времени жизни объекта за диапазон времени жизни выработки может привести к ошибкам при работе с этапами.";
            ParentRuleType = nameof(SchemeAvailabilityRule);
        }
        /// <summary>
        /// Задает тексты ошибок в нарушении проверки.
        /// </summary>
        public override void SetupPendingErrorName()
        {
            // This text carries no count; a run that flags items overwrites ErrorText through
            // CountInvalidObjects.
            ErrorText = IoC.LanguageIsEnglish ? "The object has an incorrect lifetime" : "У объекта некорректное время жизни";
        }
        /// <summary>
        /// Проверяет соответствие объекта правилу.
        /// </summary>
        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            var items = new List<VerificationItem>();
            // Only flagged items increment index, starting at 1, so a fallback name "Object 3"
            // means the third flagged item across all ribs, not the third item on a rib.
            var index = 1;
            foreach (var rib in IoC.Scene.VisibleRibs())
            {
                var ribStartDate = CommonUtils.StringToDatetime(rib.StartDate);
                var ribEndDate = CommonUtils.StringToDatetime(rib.EndDate);
                foreach (var ribItem in rib.Items)
                {
                    var ribItemStartDate = CommonUtils.StringToDatetime(ribItem.StartDate);
                    var ribItemEndDate = CommonUtils.StringToDatetime(ribItem.EndDate);
                    // An item is flagged if either of its dates lies outside the rib's range;
                    // whether the bounds are inclusive is decided by CommonUtils.IsDateInRange.
                    // Example: a rib spans 1–10 Jan and an item spans 5–12 Jan; the start passes,
                    // the end fails, so the item is flagged.
                    if (!CommonUtils.IsDateInRange(ribItemStartDate, ribStartDate, ribEndDate) || !CommonUtils.IsDateInRange(ribItemEndDate, ribStartDate, ribEndDate))
                    {
                        var defaultItemName = IoC.LanguageIsEnglish ? "Object " + index.ToString() : "Объект " + index.ToString();
                        // The template's DisplayName is used unless it is null or whitespace, in
                        // which case the numbered default is used. The lambda captures ribItem, so
                        // each entry navigates to its own item.
                        var item = new VerificationItem(String.IsNullOrWhiteSpace(ribItem.Template.DisplayName) ? defaultItemName : ribItem.Template.DisplayName, null, ribItem.Id, () =>
                            new MoveToSelectedObjectsCommand(ribItem).Execute().Register()
                        );
                        items.Add(item);
                        index++;
                    }
                }
            }
            // A null result, rather than an empty Verifications, signals that nothing was found;
            // in that case ErrorText keeps whatever value it had before.
            if (items.Any())
            {
                CountInvalidObjects = items.Count;
                return Task.FromResult(new Verifications(items.ToArray()));
            }
            return Task.FromResult((Verifications)null);
        }
    }
}
