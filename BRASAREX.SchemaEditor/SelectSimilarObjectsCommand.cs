/*
 * Selector strategies for a "select similar objects" action. IsApplicable decides whether a given
 * visual object qualifies. DisplayName gives an English or Russian label depending on
 * IoC.LanguageIsEnglish, and Priority gives a numeric rank. SelectSimilarObjects replaces the
 * current selection: inside Scene.PostponeSelectedObjectChanged it builds a named ContainerCommand
 * that first clears the selection, then adds the matching visible objects, executes the command
 * and registers it. The two rib item selectors store the object passed to IsApplicable, so their
 * labels carry its category or type name only after IsApplicable has been called with a rib item.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Applies only to rib end nodes; its priority of 1 is the same as the plain ribs selector's.
    /// </summary>
    internal class RibEndNodesSelector:ISimilarObjectsSelector
    {
        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "All airways' end nodes";
                }
                
                return "Все конечные вершины";
            }
        }

        public double Priority 
        {
            get
            {
                return 1;
            }
        }

        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is IRibEndNode;
        }

        public void SelectSimilarObjects(IVisualObject visualObject)
        {
            // The clear and add steps run inside the postponed callback as one container command,
            // so the selection is replaced rather than extended.
            IoC.Scene.PostponeSelectedObjectChanged(
                () =>
                {
                    string schemacommandname = IoC.LanguageIsEnglish ? "Selecting all end nodes" : "Выделение всех конечных узлов";
                    new ContainerCommand(
                        schemacommandname,
                        new ClearSelectionCommand(), new AddSelectedObjectsCommand(IoC.Scene.VisibleRibEndNodes().ToArray())).Execute().Register();
                });
        }
    }

    /// <summary>
    /// Applies to any rib and selects every visible rib, whatever the clicked rib's properties.
    /// </summary>
    internal class RibsSelector:ISimilarObjectsSelector
    {
        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "All airways";
                }

                return "Все выработки";
            }
        }

        public double Priority
        {
            get
            {
                return 1;
            }
        }

        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is IRib;
        }

        public void SelectSimilarObjects(IVisualObject visualObject)
        {
            IoC.Scene.PostponeSelectedObjectChanged(
                () =>
                {
                    string schemacommandname = IoC.LanguageIsEnglish ? "Selecting all airways" : "Выделение всех выработок";
                    // The visible ribs are gathered when the callback runs, not when the selector
                    // is chosen.
                    new ContainerCommand(
                        schemacommandname,
                        new ClearSelectionCommand(), new AddSelectedObjectsCommand(IoC.Scene.VisibleRibs().ToArray())).Execute().Register();
                });
        }
    }

    /// <summary>
    /// Applies to every visual object; its priority of 0 is the lowest among these selectors.
    /// </summary>
    internal class ObjectsSelector:ISimilarObjectsSelector
    {
        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "All objects on the schema";
                }

                return "Все объекты на схеме";
            }
        }

        public double Priority
        {
            get
            {
                return 0;
            }
        }

        public bool IsApplicable(IVisualObject visualObject)
        {
            return true;
        }

        public void SelectSimilarObjects(IVisualObject visualObject)
        {
            IoC.Scene.PostponeSelectedObjectChanged(
                () =>
                {
                    string schemacommandname = IoC.LanguageIsEnglish ? "Selecting all visible objects" : "Выделение всех видимых объектов";
                    // After clearing, five add steps run in a fixed order: ribs, nodes, rib items,
                    // reference marks, then rib end nodes.
                    new ContainerCommand(
                        schemacommandname,
                        new ClearSelectionCommand(),
                        new AddSelectedObjectsCommand(IoC.Scene.VisibleRibs().ToArray()),
                        new AddSelectedObjectsCommand(IoC.Scene.VisibleNodes().ToArray()),
                        new AddSelectedObjectsCommand(IoC.Scene.VisibleRibItems().ToArray()),
                        new AddSelectedObjectsCommand(IoC.Scene.VisibleRefMarks().ToArray()),
                        new AddSelectedObjectsCommand(IoC.Scene.VisibleRibEndNodes().ToArray())).Execute().Register();
                });
        }
    }

    internal class RibItemsFromTheSameCategorySelector : ISimilarObjectsSelector
    {
        /// <summary>
        /// Set as a side effect of IsApplicable; it holds the last object tested, or null if that
        /// object was not a rib item.
        /// </summary>
        private IRibItem _currentRibItem;

        public string DisplayName
        {
            get
            {
                // The label is empty until IsApplicable has been called with a rib item, and again
                // after a call with anything else.
                if (_currentRibItem == null)
                {
                    return "";
                }

                // The category name is lowercased to fit into the sentence-style label.
                return String.Format(
	                IoC.LanguageIsEnglish ? "Equipment of the same category: {0}" : "Объекты на выработках той же категории: {0}",
                    _currentRibItem.Template.CategoryName.ToLower());
            }
        }

        public double Priority
        {
            get
            {
                return 2;
            }
        }

        public bool IsApplicable(IVisualObject visualObject)
        {
            _currentRibItem = visualObject as IRibItem;
            return _currentRibItem != null;
        }

        public void SelectSimilarObjects(IVisualObject visualObject)
        {
            var selectedRibItem = visualObject as IRibItem;
            if (selectedRibItem == null)
            {
                return;
            }
            var ribItemTemplate = selectedRibItem.Template;
            // The category name is read before the postponed callback is queued, so matching uses
            // the category the clicked item had at that moment.
            var categoryName = ribItemTemplate.CategoryName;
            IoC.Scene.PostponeSelectedObjectChanged(
                () =>
                {
                    // Only visible rib items whose category name is exactly equal (a
                    // case-sensitive string comparison) are selected; the clicked item is included
                    // if it is visible.
                    var selectedItems = IoC.Scene.VisibleRibItems().Where(i => i.Template.CategoryName == categoryName).ToArray();
                    string schemacommandname = IoC.LanguageIsEnglish ? "Selecting equipment of the same category" : "Выделение объектов на выработках из той же категории";
                    new ContainerCommand(
                        schemacommandname,
                        new ClearSelectionCommand(), new AddSelectedObjectsCommand(selectedItems)).Execute().Register();
                }
                );
        }
    }

    /// <summary>
    /// Selects visible rib items that share the clicked item's ItemCode, which is a narrower match
    /// than the category selector; its priority is 3.
    /// </summary>
    internal class RibItemsWithTheSameCodeSelector :ISimilarObjectsSelector
    {
	    private IRibItem _currentRibItem;

		public string DisplayName
        {
            get
            {
				if (_currentRibItem == null)
                {
                    return "";
                }

                // The label uses the template's display name, lowercased.
                return String.Format(
	                IoC.LanguageIsEnglish ? "Equipment of the same type: {0}" : "Объекты на выработках того же типа: {0}",
                    _currentRibItem.Template.DisplayName.ToLower());
			}
        }

        public double Priority
        {
            get
            {
                return 3;
            }
        }

        public bool IsApplicable(IVisualObject visualObject)
        {
            _currentRibItem = visualObject as IRibItem;
            return _currentRibItem != null;
        }

        public void SelectSimilarObjects(IVisualObject visualObject)
        {
            // Input that is not a rib item returns without touching the selection.
            var selectedRibItem = visualObject as IRibItem;
            if (selectedRibItem == null)
            {
                return;
            }
            IoC.Scene.PostponeSelectedObjectChanged(
                () =>
                {
                    // Items are looked up by ItemCode through Scene.RibItems and filtered by
                    // IsVisible here, so hidden items with the same code stay unselected.
                    var selectedItems = IoC.Scene.RibItems(selectedRibItem.ItemCode).Where(r => r.IsVisible).ToArray();
                    string schemacommandname = IoC.LanguageIsEnglish ? "Selecting equipment of the same type" : "Выделение объектов на выработках того же типа";
                    new ContainerCommand(
                        schemacommandname,
                        new ClearSelectionCommand(), new AddSelectedObjectsCommand(selectedItems)).Execute().Register();
                }
                );
		}
    }

    /// <summary>
    /// Applies only to a rib that itself carries a seal item, and then selects all visible ribs
    /// that do.
    /// </summary>
    internal class RibsWithSealsSelector : ISimilarObjectsSelector
    {
        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Airways with seals";
                }
                
                return "Выработки с глухими перемычками";
            }
        }

        public double Priority
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// A rib counts if any item's template enables IsSealProperty; a rib with no items returns
        /// false from Any.
        /// </summary>
        private bool RibHasSeal(IRib rib)
        {
            return rib.Items.Any(i=>i.Template.HasPropertyEnabled(RibItemTemplateBase.IsSealProperty));
        }

        /// <summary>
        /// Non-rib objects, and ribs without a seal item, are not applicable, so the action is not
        /// offered for them.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            var rib = visualObject as IRib;
            if (rib==null)
            {
                return false;
            }
            return RibHasSeal(rib);
        }

        public void SelectSimilarObjects(IVisualObject visualObject)
        {
            IoC.Scene.PostponeSelectedObjectChanged(
                () =>
                {
                    // The same RibHasSeal predicate used by IsApplicable filters the visible ribs,
                    // so the two checks always agree.
                    var ribs = IoC.Scene.VisibleRibs().Where(RibHasSeal).ToArray();
                    string schemacommandname = IoC.LanguageIsEnglish ? "Selecting airways with seals" : "Выделение выработок с глухими перемычками";
                    new ContainerCommand(
                        schemacommandname,
                        new ClearSelectionCommand(), new AddSelectedObjectsCommand(ribs)).Execute().Register();
                });
        }
    }

    /// <summary>
    /// Mirrors the seals selector but matches bulkhead items that are not seals, at the same
    /// priority of 4.
    /// </summary>
    internal class RibsWithVentWindowsSelector : ISimilarObjectsSelector
    {
        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Airways with regulators";
                }
                
                return "Выработки с перемычками с вентокном";
            }
        }

        public double Priority
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// An item counts only if its template has the bulkhead property and lacks the seal
        /// property. A rib holding one sealed bulkhead and one plain bulkhead matches both this
        /// selector and the seals selector, while a rib holding only the sealed one matches just
        /// the seals selector.
        /// </summary>
        private bool RibHasVentWindow(IRib rib)
        {
            return rib.Items.Any(i=>i.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty)&&
                                    !i.Template.HasPropertyEnabled(RibItemTemplateBase.IsSealProperty));
        }

        /// <summary>
        /// As with seals, the action is offered only for a rib that has at least one qualifying
        /// item.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            var rib = visualObject as IRib;
            if (rib==null)
            {
                return false;
            }
            return RibHasVentWindow(rib);
        }

        public void SelectSimilarObjects(IVisualObject visualObject)
        {
            IoC.Scene.PostponeSelectedObjectChanged(
                () =>
                {
                    // The visible ribs are filtered with the same predicate as IsApplicable, at
                    // the moment the postponed callback runs.
                    var ribs = IoC.Scene.VisibleRibs().Where(RibHasVentWindow).ToArray();
                    string schemacommandname = IoC.LanguageIsEnglish ? "Selecting airways with regulators" : "Выделение выработок с перемычками с вентокном";
                    new ContainerCommand(
                        schemacommandname,
                        new ClearSelectionCommand(), new AddSelectedObjectsCommand(ribs)).Execute().Register();
                });
        }
    }
}
