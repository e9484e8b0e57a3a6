/*
 * Defines a manual, good-to-have modeling rule that reports recirculation circuits in the scene.
 * Verification runs a fresh recirculation search, which also marks the affected ribs. If at least
 * one circuit exists, the rule puts the count into the error text and returns an empty
 * verification set; if there are none, it returns null. Fixing the rule switches the scene into
 * the recirculation display mode.
 */
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.AirflowCalculation;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX
{
    /// <summary>
    /// Наличие контуров с рециркуляцией.
    /// </summary>
    public sealed class CountOfRecirculationSectionsRule: ModelingRule
    {
        /// <summary>
        /// Write-only: setting it only rebuilds ErrorText. The Russian text uses the singular
        /// wording for 1 and the plural otherwise, so 3 gives the plural noun.
        /// </summary>
        private int CountOfRecirculationSections
        {
            set
            {
                var sectionWord = value == 1 ? "рециркуляционного контура" : "рециркуляционных контуров";
                ErrorText = IoC.LanguageIsEnglish
                    ? $"({value}) recirculation circuits"
                    : $"Наличие ({value}) {sectionWord}"; 
            }
        }

        public CountOfRecirculationSectionsRule()
        {
            CheckupType = CheckupType.GoodToHave;
            IsAutoRule = false;
            TooltipText = IoC.LanguageIsEnglish
                              ? "Recycling refers to the reuse of a portion of the exhaust air, if recycling is controlled, it is acceptable."
                              : "Под рециркуляцией понимается повторное использование части отработанного воздуха, если рециркуляция управляемая, то она допустима";
            ParentRuleType = "RecyclingCheckNotExecutedRule";
        }

        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish ? "There are recirculation circuits" : "Наличие рециркуляционного контура";
        }

        protected override void FixRule(object e)
        {
            IoC.Scene.EnableDisplayMode(FindRecirculationShellCommand.RecirculationModeId);
        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default(CancellationToken))
        {
            var findRecirculationTask = new FindRecirculationTask();
            // Run clears every rib's recirculation mark before counting, so each verification
            // reflects the current flows.
            var countOfRecirculationSections = findRecirculationTask.Run();
            if (countOfRecirculationSections > 0)
            {
                CountOfRecirculationSections = countOfRecirculationSections;
                return Task.FromResult(new Verifications(new VerificationItem[0]));
            }

            return Task.FromResult((Verifications)null);
        }
    }
}
