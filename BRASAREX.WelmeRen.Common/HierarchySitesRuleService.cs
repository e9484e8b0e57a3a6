/*
 * Decides which mine-section types a section may take and whether a section may move under
 * another. The decisions use parent-to-children type rules from IoC.HierarchySitesRule and apply
 * only while IoC.EnableHierarchySitesRule is true. A section's type is the integer parsed from one
 * custom field, and an empty field counts as untyped, written as -1. The public checks find the
 * nearest typed ancestor and the first typed layer of descendants, collect the types the rules
 * allow next to each, and intersect them. Type 10 is dropped from the candidates whenever an
 * ancestor or descendant already has it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.WelmeRen.Common
{
    public class HierarchySitesRuleService
    {
        /// <summary>
        /// Custom-field key whose string value holds a section's type number; read only by the two
        /// helpers at the end of the class.
        /// </summary>
        private static readonly string _mineSectionTypeField = "Air.MineSectionType";

        /// <summary>
        /// Добавление объекта разрешено
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        public static bool AddSiteIsAllowed(MineSection section)
        {
            // With no rules, rules switched off, or no section, adding is permitted.
            if (IoC.HierarchySitesRule == null || IoC.EnableHierarchySitesRule != true || section == null)
                return true;
            // -1 marks an untyped section; testing emptiness first keeps MineSectionType, which
            // returns 0 for an empty field, from reporting type 0.
            int parentSectionType = MineSectionTypeIsEmpty(section) ? -1 : MineSectionType(section);
            // EnableHierarchySitesRule is known to be true here, so an untyped parent refuses the
            // add.
            if (parentSectionType == -1) return !IoC.EnableHierarchySitesRule;
            // Only whether some rule lists the parent's type with a non-null child list matters;
            // the child type being added is not checked. Example: rule {Parents [1], Children [2]}
            // gives true for parent type 1 and false for parent type 4.
            return IoC.HierarchySitesRule.Any(item =>
                item.Parents != null && item.Parents.Contains(parentSectionType) && item.Children != null);
        }
        /// <summary>
        /// Перемещение объекта разрешено
        /// </summary>
        /// <param name="newParentSection"></param>
        /// <param name="section"></param>
        /// <returns></returns>
        public static bool? SectionMoveIsAllowed(MineSection newParentSection, MineSection section)
        {
            // Type number that may occur only once along a section's ancestors and descendants; it
            // is filtered out below when already present.
            const int noRepeatType = 10;
            // Null means no rule applies and is returned only when the two Ids differ; sections
            // with equal Ids go on to the type checks even with rules off.
            if ((IoC.HierarchySitesRule == null || IoC.EnableHierarchySitesRule != true || newParentSection == null || section == null) && (newParentSection?.Id != section?.Id))
                return null;
            // Both sides use -1 when untyped, so moving an untyped section onto an untyped target
            // is refused by the equality test.
            int selectType = MineSectionTypeIsEmpty(section) ? -1 : MineSectionType(section);
            int targetSectionType = MineSectionTypeIsEmpty(newParentSection) ? -1 : MineSectionType(newParentSection);
            //недоступно для перемещения на "самого себя"
            if (selectType == targetSectionType) return false;

            // A typed target supplies its own type, and an untyped one defers to its nearest typed
            // ancestor, or -1 when none exists.
            int parentSectionType = newParentSection != null && !MineSectionTypeIsEmpty(newParentSection) ?
                MineSectionType(newParentSection) : GetNearestParentSectionType(newParentSection);
            // A non-negative parent type collects the children of every rule that lists it as a
            // parent; otherwise only rules with no parents, the root rules, apply.
            List<int> availableTypes = parentSectionType > -1 ?
                IoC.HierarchySitesRule?.Where(rule => rule.Parents != null && rule.Parents.Contains(parentSectionType))
                .Aggregate(new List<int>(), (prev, current) =>
                {
                    if (current.Children != null) prev.AddRange(current.Children);
                    return prev;
                }) : IoC.HierarchySitesRule?.Where(rule => rule.Parents == null)
                      .Aggregate(new List<int>(), (prev, current) =>
                      {
                          if (current.Children != null) prev.AddRange(current.Children);
                          return prev;
                      });

            // A null list, from a missing rules list, skips this and the next filter and ends in
            // false at the final check.
            if (availableTypes?.Count <= 0) return false;
            // Example: 10 is a valid child of the target, but a descendant of the target is
            // already 10, so 10 is removed and moving a type-10 section there returns false.
            if (availableTypes?.Contains(noRepeatType) == true && CheckContainsType(noRepeatType, newParentSection))
                availableTypes = availableTypes.Where(item => item != noRepeatType).ToList();
            // Untyped sections (-1) are never allowed to move by this check. Example: rule
            // {Parents [1], Children [2,3]}, target type 1, section type 2 gives true.
            if (selectType >= 0 && availableTypes != null && availableTypes.Contains(selectType)) return true;
            return false;
        }

        /// <summary>
        /// Расчетом типов для выбора
        /// </summary>
        /// <param name="section"></param>
        /// <param name="mineSectionType"></param>
        /// <returns></returns>
        public static List<int> GetSectionTypesByRule(MineSection section, int mineSectionType)
        {
            const int noRepeatType = 10;
            // Builds the types offered for a section whose current type is mineSectionType, which
            // is -1 when untyped. Disabled or missing rules give an empty list.
            List<int> availableTypes = new List<int>();

            List<int> tchildren = new List<int>();
            List<int> tParents = new List<int>();

            if (IoC.HierarchySitesRule == null || IoC.EnableHierarchySitesRule != true)
                return availableTypes;

            // The nearest typed ancestor is -1 if none exists. The next line gets the types of the
            // first typed layer of descendants.
            int parentSectionType = GetNearestParentSectionType(section);
            List<int> cParentRule = GetAllChildrenSectionTypeOneLevel(section);

            // A typed section that already has typed descendants keeps its type, so the current
            // type is the only choice offered.
            if (mineSectionType > -1 && section.ChildSections?.ToList().Count > 0 && cParentRule.Count > 0) //проверка дочерних элементов
            {
                availableTypes.Add(mineSectionType);
                return availableTypes;
            }

            if (cParentRule.Count > 0)
            {
                cParentRule = SelectTypesLargestHierarchy(cParentRule); //уменьшение массива по иерархии

                // Every parent type that some rule allows to hold one of the remaining child
                // types; duplicates are kept.
                List<int> cParents = GetParentSectionByChildren(cParentRule);
                // The aggregate only copies these parent types into tchildren.
                _ = cParents?.Aggregate(tchildren, (prev, current) =>
                  {
                      prev.Add(current);
                      return prev;
                  });
            }

            if (parentSectionType > -1)
            {
                // Only the first rule that lists the ancestor's type contributes; children from
                // later matching rules are ignored.
                HierarchySitesRuleModel tempSites = IoC.HierarchySitesRule.FirstOrDefault(item => item.Parents != null && item.Parents.Any(a => a == parentSectionType));
                _ = tempSites?.Children?.Aggregate(tParents, (prev, current) =>
                  {
                      prev.Add(current);
                      return prev;
                  });
            }

            // Example: ancestor type 1 with rule {Parents [1], Children [2,3]}, and a child of
            // type 5 with rules {Parents [2], Children [5]} and {Parents [4], Children [5]}, give
            // tchildren [2,4] and tParents [2,3], so the result is [2]. When only one side has
            // entries, that side is used as is.
            if (tchildren.Count > 0 || tParents.Count > 0)
            {
                if (tchildren.Count > 0 && tParents.Count > 0)
                {
                    foreach (int item in tchildren)
                    {
                        if (tParents.Contains(item))
                            availableTypes.Add(item);
                    }
                }
                else
                {
                    availableTypes.AddRange(tchildren);
                    availableTypes.AddRange(tParents);
                }
            }
            // With no typed ancestor and no typed descendants, the list is replaced by the
            // children of the first rule whose Parents is null.
            if (parentSectionType == -1 && cParentRule.Count == 0)
            {
                availableTypes = new List<int>();//add all supported types if source is empty - corner case
                HierarchySitesRuleModel availableSites = IoC.HierarchySitesRule.FirstOrDefault(item => item.Parents == null);
                _ = availableSites?.Children?.Aggregate(availableTypes, (prev, current) =>
                {
                    prev.Add(current);
                    return prev;
                });
            }

            // The current type stays selectable even when the rules no longer allow it, but only
            // if some other type was found; an empty result stays empty.
            if (availableTypes.Count > 0 && mineSectionType > -1 && !availableTypes.Contains(mineSectionType))
                availableTypes.Add(mineSectionType);
            // Type 10 is removed when an ancestor or descendant already has it, even if it is the
            // section's own current type.
            if (CheckContainsType(noRepeatType, section))
                availableTypes = availableTypes.Where(item => item != noRepeatType).ToList();
            return availableTypes;
        }

        /// <summary>
        /// Walks up through Parent() and then through all descendants, and reports whether any
        /// typed section there has the given type. The section itself is not checked.
        /// </summary>
        private static bool CheckContainsType(int type, MineSection section)
        {
            //проверка родительских структурных элементов
            for (MineSection parentSection = section?.Parent(); parentSection != null; parentSection = parentSection?.Parent())
                if (!MineSectionTypeIsEmpty(parentSection) && MineSectionType(parentSection) == type)
                    return true;
            //проверка дочерних структурных элементов
            return CheckContainsChildrenType(type, section);
        }

        /// <summary>
        /// Depth-first search that recurses only into children whose own child list is non-empty.
        /// </summary>
        private static bool CheckContainsChildrenType(int type, MineSection section)
        {
            foreach (MineSection msItem in section.ChildSections.ToList())
            {
                if (!MineSectionTypeIsEmpty(msItem) && MineSectionType(msItem) == type)
                    return true;
                if (msItem.ChildSections?.ToList().Count > 0 && CheckContainsChildrenType(type, msItem))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Ближайший родитель структурного элемента
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        private static int GetNearestParentSectionType(MineSection section)
        {
            // Recurses upward past untyped ancestors. Example: an untyped parent under a
            // grandparent of type 3 gives 3.
            if (section.Parent() != null)
                return !MineSectionTypeIsEmpty(section.Parent()) ? MineSectionType(section.Parent()) : GetNearestParentSectionType(section.Parent());
            return -1;
        }
        static List<int> GetAllParentsSectionType(MineSection section)
        {
            List<int> parentSections = new List<int>();
            if (section.Parent() != null)
            {
                if (!MineSectionTypeIsEmpty(section.Parent()))
                    parentSections.Add(MineSectionType(section.Parent()));
                if (section.Parent().Parent() != null)
                    parentSections.AddRange(GetAllParentsSectionType(section.Parent()));
            }
            else
                return parentSections;
            return parentSections;
        }

        #region Взаимодействия для "перемещения объекта"
        private static List<int> GetValidSectionTypes(List<int> parentTypes)
        {
            List<int> availbaleTypes = null;
            parentTypes = parentTypes.Distinct().ToList();

            foreach (int type in parentTypes)
            {
                List<int> tempTypes = (from hsr in IoC.HierarchySitesRule where hsr.Parents != null && hsr.Parents.Contains(type) select hsr).Aggregate(new List<int>(), (prev, current) =>
                {
                    prev.AddRange(current.Children);
                    return prev;
                }).Distinct().ToList();
                if (availbaleTypes == null)
                {
                    availbaleTypes = new List<int>();
                    availbaleTypes.AddRange(tempTypes);
                }
                else if (availbaleTypes.Count > 0)
                    availbaleTypes = InnerJoinSectionTypes(availbaleTypes, tempTypes);
                else
                    return availbaleTypes;
            }

            return availbaleTypes ?? new List<int>();
        }

        private static List<int> InnerJoinSectionTypes(List<int> firstTypes, List<int> secondTypes)
        {
            List<int> resultList = new List<int>();
            if (firstTypes.Count > 0 || secondTypes.Count > 0)
            {
                if (firstTypes.Count > 0 && secondTypes.Count > 0)
                {
                    foreach (int item in firstTypes)
                    {
                        if (secondTypes.Contains(item))
                            resultList.Add(item);
                    }
                }
                else
                    return resultList;
            }
            return resultList;
        }


        /// <summary>
        /// Returns the types of the section's typed direct children. Only when none of them is
        /// typed does it descend through each child that has children, taking the first typed layer
        /// in each branch. Example: untyped child A with a type-4 grandchild and an untyped leaf B
        /// give [4].
        /// </summary>
        private static List<int> GetAllChildrenSectionTypeOneLevel(MineSection section)
        {
            List<int> sectionTypes = new List<int>();

            //foreach first level
            List<MineSection> sections = section.ChildSections.Where(item => !MineSectionTypeIsEmpty(item)).ToList();

            if (sections.Count == 0)
            foreach (MineSection sectionItem in section.ChildSections.Where(item => item.ChildSections != null && item.ChildSections.ToList().Count > 0).ToList())
                    sectionTypes.AddRange(GetAllChildrenSectionTypeOneLevel(sectionItem));
            _ = sections.Aggregate(sectionTypes, (prev, current) =>
             {
                 int currentType = MineSectionType(current);
                 // Negative parsed values are left out.
                 if (currentType > -1)
                     prev.Add(currentType);
                 return prev;
             });
            return sectionTypes;
        }

        private static List<int> GetAllChildrenSectionTypes(MineSection section)
        {
            List<int> sectionTypes = new List<int>();
            sectionTypes.AddRange(section.ChildSections.Where(item => !MineSectionTypeIsEmpty(item)).Select(MineSectionType).ToList());

            foreach (MineSection sectionItem in section.ChildSections.Where(item => item.ChildSections != null && item.ChildSections.ToList().Count > 0).ToList())
                sectionTypes.AddRange(GetAllChildrenSectionTypes(sectionItem));
            return sectionTypes;
        }

        /// <summary>
        /// Drops each type that a rule lists as a child of another type in the list, leaving the
        /// topmost ones. Example with rule {Parents [1], Children [2]}: [1,2,2,3] is deduplicated
        /// to [1,2,3], visiting 1 removes 2, and the result is [1,3].
        /// </summary>
        static List<int> SelectTypesLargestHierarchy(List<int> types)
        {
            List<int> tResult = types.Distinct().ToList();

            // The bound is fixed at the original distinct count, so a type already removed still
            // gets its turn and can remove others.
            for (int mSectionRule = tResult.Count, counter = 0; counter < mSectionRule; counter++)
            {
                // Each distinct type is visited once, in its original order.
                int currentType = types.Distinct().ElementAt(counter);

                // Removals go to this copy because changing tResult inside the foreach over it
                // would throw.
                int[] allChildren = tResult.ToArray();

                List<int> tchildren = (from hsr in IoC.HierarchySitesRule where (hsr.Parents != null && hsr.Children != null) && hsr.Parents.Contains(currentType) select hsr).Aggregate(new List<int>(), (prev, current) =>
                {
                    prev.AddRange(current.Children);
                    return prev;
                }).Distinct().ToList();

                if (tchildren?.Count > 0)
                    foreach (int item in tResult)
                    {
                        if (item != currentType && tchildren.Contains(item))
                            allChildren = allChildren.Where(w => w != item).ToArray();
                    }
                tResult = allChildren.ToList();
            }
            return tResult;
        }

        /// <summary>
        /// For each child type, appends the Parents of every rule, with both lists set, whose
        /// Children contain it; duplicates are kept.
        /// </summary>
        static List<int> GetParentSectionByChildren(List<int> childrenTypes)
        {
            List<int> parentTypes = new List<int>();
            foreach (int type in childrenTypes)
            {
                _ = (from hsr in IoC.HierarchySitesRule where (hsr.Children != null && hsr.Parents != null) && hsr.Children.Contains(type) select hsr).Aggregate(parentTypes, (prev, current) =>
                         {
                             prev.AddRange(current.Parents);
                             return prev;
                         });
            }
            return parentTypes;
        }
        #endregion

        /// <summary>
        /// Определение типа секции не определено
        /// </summary>
        /// <param name="section">секция</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        private static bool MineSectionTypeIsEmpty(MineSection section)
        {
            if (section == null)
                throw new ArgumentNullException(nameof(section));
            // Null and empty field values both count as untyped.
            return System.String.IsNullOrEmpty(section.CustomFields[_mineSectionTypeField]);
        }
        /// <summary>
        /// Получение типа секции
        /// </summary>
        /// <param name="section">Секция</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        private static int MineSectionType(MineSection section)
        {
            if (section == null)
                throw new ArgumentNullException(nameof(section));
            String val = section.CustomFields[_mineSectionTypeField];
            // Int32.Parse throws FormatException on non-numeric text. An empty value yields 0, so
            // callers test MineSectionTypeIsEmpty first to tell an untyped section from type 0.
            return !System.String.IsNullOrEmpty(val) ? Int32.Parse(val) : 0;
        }
    }
}
