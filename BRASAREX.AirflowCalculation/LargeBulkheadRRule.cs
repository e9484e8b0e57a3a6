/*
 * Finds each scene rib item whose template enables the bulkhead property and whose computed
 * bulkhead resistance exceeds MaxR, then reports them all as one warning that shows their count.
 * The attached action moves the view to one offending bulkhead and selects it. Results are
 * produced lazily when Verify is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class LargeBulkheadRRule : IVerificationRule
    {
        public const double MaxR = 152.95743194668924;

        public bool IsNewVerification { get { return false; } }
        public System.Guid RuleId { get { return new System.Guid("abc7eca7-71b8-4a3e-98f8-6fa82eea32d5"); } }
        public VerificationRuleTypes? RuleType { get { return null; } }
        public VerificationRuleGroups? RuleGroup { get { return null; } }

        public IEnumerable<VerificationResult> Verify()
        {
            var bulkheads = IoC.Scene.RibItems().Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty)).ToList();

            var errorCount = 0;
            IRibItem errorBulkhead = null;
            for (int i = 0; i < bulkheads.Count; i++)
            {
                var b = bulkheads[i];
                // The comparison is strictly greater, so a resistance exactly equal to MaxR
                // passes.
                if (BulkheadProperties.CalculateBulkheadR(b) > MaxR)
                {
                    ++errorCount;
                    // Overwritten on each match, so the action targets the last failing bulkhead
                    // in list order; for example, if items 2 and 5 fail, errorCount is 2 and item
                    // 5 is selected.
                    errorBulkhead = b;
                }
            }
            if (errorCount > 0 && errorBulkhead != null)
            {
                yield return new VerificationResult(() =>
                {
                    IoC.Scene.MoveToLocation(errorBulkhead.Location);
                    new SetSelectedObjectCommand(errorBulkhead).Execute().Register();
                })
                {
                    CanShowOnSchema = true,
                    Severity = ErrorSeverities.Warning,
                    ErrorMessage = (IoC.LanguageIsEnglish ? "Large bulkhead resistance" : "Большое сопротивление перемычки") + " (" + errorCount + ")"
                };
            }
        }

        public void ExecuteCommand(object args = null)
        {
        }
    }
}
