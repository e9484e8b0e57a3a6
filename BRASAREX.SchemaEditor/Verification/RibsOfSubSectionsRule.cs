/*
 * Finds child mine sections that own ribs their parent section does not own. Each section in
 * IoC.MineSections.Sections serves as a root parent, and the local recursive FindWrongSubSections
 * checks each child's ribs against its parent's ribs. It records the section together with its
 * extra ribs, then descends with the child's own ribs as the new parent set. Each recorded section
 * becomes a VerificationItem whose action clears the selection and selects just those extra ribs.
 * The number of sections, not the number of ribs, is what RibsOfSubSectionsCount puts into
 * ErrorText.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace BRASAREX.SchemaEditor.Verification
{
    /// <summary>
    /// Правило верификации выработок дочерних участков на принадлежность к выработкам, принадлежащим родительскому участку.
    /// </summary>
    public sealed partial class RibsOfSubSectionsRule : MineSitesRule
    {
        /// <summary>
        /// The value counts sections; the Russian text uses "дочернего участка" only for exactly 1.
        /// </summary>
        private int RibsOfSubSectionsCount
        {
            set
            {
                var objectDeclination = value == 1 ? "дочернего участка" : "дочерних участков";
                ErrorText = IoC.LanguageIsEnglish
                    ? $"Ribs ({value}) of subsidiary sections do not relate to the ribs of the parent section"
                    : $"Выработки ({value}) {objectDeclination} не относятся к выработкам родительского участка";
            }
        }
        /// <summary>
        /// Инициализирует экземпляр класса <see cref="RibsOfSubSectionsRule"/>.
        /// </summary>
        public RibsOfSubSectionsRule() : base()
        {
            // The rule is mandatory and has IsAutoRule on. Its parent rule is
            // MineSitesNoLinkWithRibsRule, named by string.
            CheckupType = CheckupType.Mandatory;
            IsAutoRule = true;
            TooltipText = IoC.LanguageIsEnglish
                ? $"Incorrect display of simulation results by sites"
                : $"Некорректное отображение результатов моделирования по участкам";
            ParentRuleType = nameof(MineSitesNoLinkWithRibsRule);
        }
        /// <summary>
        /// Задает тексты ошибок в нарушении проверки.
        /// </summary>
        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish ? "Ribs of subsidiary sections do not relate to the ribs of the parent mine section" : "Выработки дочернего участка не относятся к выработкам родительского участка";
        }
        /// <summary>
        /// Проверяет соответствие объекта правилу.
        /// </summary>
        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            // Each level passes its own ribs down, so a grandchild is compared with its direct
            // parent, not with the root section. Example: A has ribs {1,2}, its child B has {2,3},
            // and B's child C has {3}. B is recorded with {3}, while C is checked against {2,3}
            // and passes.
            void FindWrongSubSections(MineSection[] sections, IRib[] parentRibs, ICollection<(MineSection Section, IRib[] WrongRibs)> container)
            {
                foreach (var section in sections)
                {
                    var sectionRibs = section.Ribs().ToArray();
                    // ContainsAll is the quick membership test; only on failure does Except
                    // collect the extra ribs, which also drops duplicates within sectionRibs.
                    if (!ContainsAll(parentRibs, sectionRibs))
                    {
                        var actualIds = sectionRibs.Except(parentRibs).ToArray();
                        // The scan over container keeps a section from being recorded twice if the
                        // walk reaches it more than once.
                        if (actualIds.Any() && container.All(p => p.Section != section))
                        {
                            container.Add((section, actualIds));
                        }
                    }
                    // The descent happens whether or not this section was recorded, so violations
                    // deeper in the tree are still found.
                    FindWrongSubSections(section.ChildSections.ToArray(), sectionRibs, container);
                }
            }

            // The root sections' own ribs are not compared with anything; only their descendants
            // are checked.
            var mineSections = IoC.MineSections.Sections.ToArray();
            var wrongRibs = new List<(MineSection Section, IRib[] WrongRibs)>();
            foreach (var mineSection in mineSections)
            {
                var mineSectionRibs = mineSection.Ribs().ToArray();
                var childSections = mineSection.ChildSections.ToArray();
                FindWrongSubSections(childSections, mineSectionRibs, wrongRibs);
            }
            if (wrongRibs.Any())
            {
                // The count is the number of recorded sections, for example 2 even if those two
                // sections have five stray ribs between them.
                RibsOfSubSectionsCount = wrongRibs.Count;
                List<VerificationItem> items = new List<VerificationItem>();
                foreach (var rib in wrongRibs)
                {
                    // Despite its name, mineSectionRibs here holds only the stray ribs from the
                    // tuple, not all the ribs of the section.
                    var (mineSection, mineSectionRibs) = rib;

                    var item = new VerificationItem(mineSection.DisplayName, null, mineSection.Id,
                        () =>
                        {
                            var name = IoC.LanguageIsEnglish ? "Selecting mine section's airways" : "Выделение выработок у участка";
                            // Clearing and adding are wrapped in one named ContainerCommand, so
                            // they execute and register together and only the stray ribs end up
                            // selected.
                            new ContainerCommand(name, new ClearSelectionCommand(), new AddSelectedObjectsCommand(mineSectionRibs))
                                .Execute().Register();
                        });
                    items.Add(item);
                }
                return Task.FromResult(new Verifications(items.ToArray()));
            }
            return Task.FromResult((Verifications)null);
        }

        /// <summary>
        /// True when every rib of the section is among the parent's ribs (compared by reference).
        /// </summary>
        private static bool ContainsAll(IRib[] parentRibs, IRib[] sectionRibs)
        {
            // The HashSet makes each lookup a hash check instead of an array scan; an empty
            // sectionRibs makes All return true.
            var parent = new HashSet<IRib>(parentRibs);
            return sectionRibs.All(parent.Contains);
        }
    }
}
