/*
 * Runs the recirculation search over the scene, then checks every rib's recirculation flag and
 * reports a single schema-wide error if any rib carries it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;
namespace BRASAREX.AirflowCalculation
{
    internal class RecirculationRule : IVerificationRule
    {
        public bool IsNewVerification => false;

        public Guid RuleId => new Guid("BA3B3F75-0D15-438F-AAFB-52A82AF42E02");
        public VerificationRuleTypes? RuleType => null;
        public VerificationRuleGroups? RuleGroup => null;
        /// <summary>
        /// As an iterator, this runs the search only when the result is enumerated, and it yields
        /// at most one result however many ribs are flagged.
        /// </summary>
        public IEnumerable<VerificationResult> Verify()
        {
            var defTask = new FindRecirculationTask();
            defTask.Run();

            var ribs = IoC.Scene.Ribs().ToList();
            if (ribs.Any(r => RibProperties.HasRecirculation(r)))
            {
                // The result names no rib, so it cannot be shown on the schema.
                yield return new VerificationResult
                {
                    CanShowOnSchema = false,
                    Severity = ErrorSeverities.Error,
                    ErrorMessage = IoC.LanguageIsEnglish
                        ? "Recirculation loops on the schema"
                        : "Рециркуляционные контура на схеме",
                };
            }
        }
        public void ExecuteCommand(object args = null)
        {
        }
    }
}
