/*
 * Flags the scheme when there are no mine sections at all. VerifyInternalAsync returns null while
 * at least one section exists and an empty Verifications otherwise, so the failure carries no item
 * to navigate to; FixRule opens the section panel instead. Its parent is SchemeAvailabilityRule.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;
using BRASAREX.SchemeCheckup;

namespace BRASAREX
{
    public sealed class NoMineSectionsRule : MineSitesRule
    {
        public NoMineSectionsRule()
        {
            CheckupType = CheckupType.IdealScheme;
            IsAutoRule = true;
            TooltipText = IoC.LanguageIsEnglish
                ? "A sections tree is needed to calculate the amount of air required and analyze the model"
                : "Дерево участков необходимо для расчета количества требуемого воздуха и анализа модели";
            ErrorText = IoC.LanguageIsEnglish ? "There is no mine sites" : "Нет ни одного участка рудника";
            ParentRuleType = typeof(SchemeAvailabilityRule).Name;
        }

        /// <summary>
        /// Left empty because ErrorText is fixed in the constructor and carries no count.
        /// </summary>
        public override void SetupPendingErrorName()
        {
        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = new())
        {
            var sections = IoC.MineSections.Sections.ToArray();
            if (sections.Length != 0)
            {
                return Task.FromResult<Verifications>(null);
            }
            return Task.FromResult(new Verifications());
        }

        protected override void FixRule(object c)
        {
            // Guid.Empty is passed here, whereas MineSitesNoLinkWithRibsRule passes the id of the
            // section it found.
            IoC.MessageMediator.Send(new ShowMineSectionPanelMessage(Guid.Empty));
        }
    }
}
