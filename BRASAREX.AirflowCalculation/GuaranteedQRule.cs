/*
 * Emits one error with no navigation action when the scene has ribs but every rib has both
 * GuaranteedQ and QDeviation equal to zero; a nonzero value in either, on any rib, suppresses it.
 */
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class GuaranteedQRule : IVerificationRule
    {
        public bool IsNewVerification { get { return false; } }
        public System.Guid RuleId {get { return new System.Guid("87815d96-4d04-449d-b580-b500bd8ea5bd"); } }
        public VerificationRuleTypes? RuleType { get { return null; } }
        public VerificationRuleGroups? RuleGroup { get { return null; } }

        public IEnumerable<VerificationResult> Verify()
        {
            var ribs = IoC.Scene.Ribs().ToList();
            // With no ribs there is nothing to judge, so no result is produced.
            if (ribs.Count == 0)
                yield break;

            for (int i = 0; i < ribs.Count; i++)
            {
                var rib = ribs[i];
                if (RibProperties.GuaranteedQ(rib) != 0 || RibProperties.QDeviation(rib) != 0)
                {
                    yield break;
                }
            }

            // Reached only if every rib has both values zero, for example three ribs all at 0 and
            // 0; no action is attached, so there is nothing to navigate to.
            yield return new VerificationResult((System.Action)null)
            {
                CanShowOnSchema = false,
                Severity = ErrorSeverities.Error,
                ErrorMessage = IoC.LanguageIsEnglish ? "Air quantity deviations not calculated" : "Не выполнен расчет устойчивости проветривания"
            };
        }

        public void ExecuteCommand(object args = null)
        {
        }
    }
}
