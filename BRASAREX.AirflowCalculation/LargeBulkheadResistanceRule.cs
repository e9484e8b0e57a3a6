/*
 * Reports visible bulkheads whose resistance, computed by BulkheadProperties.CalculateBulkheadR,
 * is above a fixed limit. A bulkhead is a rib item whose template has the bulkhead property
 * enabled. The match count goes to a write-only property that rebuilds the localized error text.
 * Each match becomes a verification entry whose action moves the view to the bulkhead and selects
 * it. The rule is recommended, not automatic, and parented to the rule named by the string
 * SchemeAvailabilityRule.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.AirflowCalculation
{
    public sealed class LargeBulkheadResistanceRule : ModelBuildingRule
    {
        /// <summary>
        /// Same value as LargeAirwayRRule.MaxR. The comparison is strict, so a bulkhead exactly at
        /// the limit is not reported.
        /// </summary>
        private const double MaxResistance = 152.95743194668924;

        private int CountOfLargeBulkheadResistance
        {
            set
            {
                // The singular word form is used only when the value is exactly 1. For example, 1
                // gives "перемычки" and 5 gives "перемычек".
                string outputString = value == 1 ? "перемычки" : "перемычек"; 
                ErrorText = IoC.LanguageIsEnglish ? $"{value.ToString()} jumpers with high resistance" : 
                    $"У ({value}) {outputString} большое сопротивление";
            }
        }

        public LargeBulkheadResistanceRule()
        {
            CheckupType = CheckupType.Recommended;
            IsAutoRule = false;
            TooltipText = IoC.LanguageIsEnglish
                ? "Incorrect jumper resistance may affect the correctness of calculations."
                : "Неверное сопротивление перемычки может отразиться на корректности расчетов.";
            ParentRuleType = "SchemeAvailabilityRule";
        }

        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish ? "Jumpers with high resistance" : "У перемычки большое сопротивление";
        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            var bulkheads = IoC.Scene.VisibleRibItems().Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty)).ToList().Where(
                b => BulkheadProperties.CalculateBulkheadR(b) > MaxResistance
                ).ToArray();

            // Null rather than an empty result when nothing exceeds the limit; ErrorText is not
            // updated then.
            if (!bulkheads.Any())
            {
                return Task.FromResult((Verifications) null);
            }

            CountOfLargeBulkheadResistance = bulkheads.Length;
            List<VerificationItem> verifications = new List<VerificationItem>();
            // Numbers fallback labels in list order. For example, the third match with a blank
            // name becomes "Jumper 3". The counter also advances for named bulkheads, so the
            // numbers skip them.
            int counter = 1;
            foreach (var bulkhead in bulkheads)
            {
                var verification = new VerificationItem(string.IsNullOrWhiteSpace(bulkhead.DisplayName)
                    ? (IoC.LanguageIsEnglish ? "Jumper " +counter.ToString() : "Перемычка " + counter.ToString())
                    : bulkhead.DisplayName, null, bulkhead.Id,
                    () =>
                    {
                        // The view moves first; only then is the selection command run and its
                        // result registered.
                        IoC.Scene.MoveToLocation(bulkhead.Location);
                        new SetSelectedObjectCommand(bulkhead).Execute().Register();
                    });
                verifications.Add(verification);
                counter++;
            }

            return Task.FromResult(new Verifications(verifications.ToArray()));
        }
    }
}
