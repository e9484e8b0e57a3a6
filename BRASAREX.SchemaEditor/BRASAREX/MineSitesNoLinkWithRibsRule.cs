/*
 * Reports each mine section that has no ribs linked to it. VerifyInternalAsync filters the current
 * sections and writes their count into ErrorText through a write-only property. It then builds one
 * VerificationItem per section, whose action opens the section panel for that section. When every
 * section has ribs it returns null, as the other rules here do when nothing is found. The rule
 * names NoMineSectionsRule as its parent by type name.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;
using BRASAREX.SchemeCheckup;

namespace BRASAREX
{
    public class MineSitesNoLinkWithRibsRule : MineSitesRule
    {
        public MineSitesNoLinkWithRibsRule()
        {
            CheckupType = CheckupType.IdealScheme;
            IsAutoRule = true;
            TooltipText = IoC.LanguageIsEnglish
                ? "Unable to analyze simulation results"
                : "Невозможно произвести анализ результатов моделирования";
            ParentRuleType = typeof(NoMineSectionsRule).Name;
        }

        /// <summary>
        /// Write-only: setting it rebuilds ErrorText with the count. The Russian text uses the
        /// singular form only for exactly 1, e.g. 1 gives «участку» and 3 gives «участкам».
        /// </summary>
        int MineSiteWithoutLinkRibsCount
        {
            set
            {
                var lastWordSite = value == 1 ? "участку" : "участкам";
                ErrorText = IoC.LanguageIsEnglish
                    ? $"The ribs are not tied to ({value}) mine sites"
                    : $"К ({value}) {lastWordSite} рудника не привязаны выработки";
            }
        }

        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish ? "The ribs are not tied to mine site" : "К участку рудника не привязаны выработки";
        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = new CancellationToken())
        {
            // The sections are copied to an array before filtering, and the filtered result is
            // materialized once, so Any, Length and the loop all see the same set.
            var sectionsWithoutRibsArray = IoC.MineSections.Sections.ToArray().Where(s => !s.RibIds.Any()).ToArray();
            if (sectionsWithoutRibsArray.Any())
            {
                MineSiteWithoutLinkRibsCount = sectionsWithoutRibsArray.Length;
                var result = new System.Collections.Generic.List<VerificationItem>();
                foreach (var sectionsWithoutRib in sectionsWithoutRibsArray)
                {
                    var verificationItem = new VerificationItem(sectionsWithoutRib.DisplayName, null, sectionsWithoutRib.Id,
                        () =>
                        {
                            IoC.MessageMediator.Send(new ShowMineSectionPanelMessage(sectionsWithoutRib.Id));
                        });
                    result.Add(verificationItem);
                }
                return Task.FromResult(new Verifications(result.ToArray()));
            }
            return Task.FromResult<Verifications>(null);
        }
    }
}
