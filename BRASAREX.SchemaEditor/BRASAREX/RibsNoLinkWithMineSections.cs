/*
 * Reports visible ribs that no mine section links to. The linked set is the union of every
 * section's Ribs() with repeats removed, and Except subtracts it from the visible ribs. For
 * visible R1, R2 and R3, with sections holding R1 and R3, only R2 is reported. Each item's action
 * switches on the pendent-nodes display and moves to the rib's searchable location. It then
 * registers and runs a selection command and refreshes the scene. Its parent is
 * MineSitesNoLinkWithRibsRule.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX
{
    public sealed class RibsNoLinkWithMineSections : MineSitesRule
    {
        public RibsNoLinkWithMineSections()
        {
            CheckupType = CheckupType.Infrastructure;
            IsAutoRule = true;
            ErrorText = IoC.LanguageIsEnglish
                ? "Ribs not tied to any of the mine sections"
                : "Выработки, не привязанные ни к одному из участков";
            TooltipText = IoC.LanguageIsEnglish
                ? "Display of simulation results in the sections tree is incorrect"
                : "Отображение результатов моделирования в дереве участков неверно";
            ParentRuleType = typeof(MineSitesNoLinkWithRibsRule).Name;
        }

        /// <summary>
        /// Left empty because ErrorText is set once in the constructor and carries no count.
        /// </summary>
        public override void SetupPendingErrorName()
        {
        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = new())
        {
            var linkedRibs = IoC.MineSections.Sections
                .ToArray()
                .SelectMany(s => s.Ribs()).Distinct()
                .ToArray();
            // Except also drops repeats from the visible ribs, so each rib appears at most once.
            // Ribs outside VisibleRibs() are not checked here.
            var ribsWithoutSections = IoC.Scene.VisibleRibs().Except(linkedRibs).ToArray();
            if (ribsWithoutSections.Any())
            {
                var result = new List<VerificationItem>();
                foreach (var ribsWithoutSection in ribsWithoutSections)
                {
                    var verificationItem = new VerificationItem("Выработка " + ribsWithoutSection.DisplayName, null, ribsWithoutSection.Id, () =>
                    {
                        EnableDisplayPendentNodesMode();
                        IoC.Scene.MoveToLocation(ribsWithoutSection.SearchableLocation());
                        SceneCommandBase command = new SetSelectedObjectCommand(ribsWithoutSection);
                        command.Register();
                        command.Execute();
                        IoC.Scene.Refresh();
                    });
                    result.Add(verificationItem);
                }
                return Task.FromResult(new Verifications(result.ToArray()));
            }
            return Task.FromResult<Verifications>(null);
        }
    }
}
