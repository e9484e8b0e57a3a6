/*
 * Builds and draws a legend for the schema, listing the symbols in use: node templates, rib item
 * templates, duct and pipe markers, and layers that hold visible ribs. The static constructor
 * hooks scene add, change and remove events and a message subscription. Any of these makes every
 * legend node repopulate and re-render. PopulateItemList fills _items according to the parent
 * node's LegendProperties, limited to a target view frame when one is set. CalculateItemLocations
 * then lays the items out in columns, and OnRender draws the background, the title and the shifted
 * items. OnRender calls UpdateContent first, so Perimeter and the drawing always use a freshly
 * built layout.
 */
using System;

using System.Collections.Generic;

using System.Linq;

using BRASAREX.WelmeRen.Common;

using System.Windows;

using System.Windows.Media;

namespace BRASAREX.Legend {
    internal class Legend : NodeTemplateBase {
        public static readonly Guid NodeCategoryIdValue = new Guid("27d6c811-c0de-43f2-8759-05748f28de2a");

        /// <summary>
        /// Display mode identifiers tested with HasDisplayModeEnabled in PopulateRibItemItems. The
        /// first adds the two airflow templates, and the other two allow the duct and pipe entries.
        /// </summary>
        public static readonly Guid QDirectionsModeId = new Guid("4676df48-9171-4170-aaf1-884ebfd9d274");

        public static readonly Guid DuctsModeId = new Guid("92a4b9f5-cf02-4537-a2f6-7797282a8f93");

        public static readonly Guid PipesModeId = new Guid("95e3c4c8-9f7b-4242-9859-03e6a8c055bf");

        public const int NoteCode = 1004;

        public const int PlanPositionCode = 1001;

        /// <summary>
        /// NodeCode maps this code to PlanPositionCode, so copies of a plan position share one
        /// legend entry with the original.
        /// </summary>
        public const int PlanPositionCopyCode = 1006;

        /// <summary>
        /// Rib item template codes appended to the legend only while the Q directions display mode
        /// is enabled.
        /// </summary>
        public const int FreshAirflowCode = 22;

        public const int UsedAirflowCode = 24;

        /// <summary>
        /// Returned as this template's Code; UpdateAllLegendsOnSchema uses it to find every legend
        /// node in the scene.
        /// </summary>
        public const int CodeValue = 1003;

        /// <summary>
        /// Loaded once in the static constructor and shared by all instances through Icon.
        /// </summary>
        static private DrawingImage _icon;

        /// <summary>
        /// Rebuilt from scratch on each PopulateItemList. The order is node items, rib items, duct
        /// and pipe entries, then layers, and CalculateItemLocations assigns columns from this
        /// order.
        /// </summary>
        readonly List<LegendItem> _items = new List<LegendItem>();

        /// <summary>
        /// Runs once for the type, so the scene handlers below are attached once and refresh all
        /// legends, not a single instance.
        /// </summary>
        static Legend() {
            _icon = UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/legend_32.xaml");
            // An added rib item, node or rib triggers a refresh; an added layer alone does not,
            // though layer changes and removals do.
            IoC.Scene.VisualObjectAdded += (o, e) => {
                if (e.TargetObjects.Any(obj => {
                    if (!(obj is IRibItem) && !(obj is INode)) {
                        return obj is IRib;
                    }
                    return true;
                }))
                    UpdateAllLegendsOnSchema();
            };

            IoC.Scene.VisualObjectChanged += (o, e) => {
                if (e.TargetObject is ILayer)
                    UpdateAllLegendsOnSchema();
            };

            // Removing any rib item, node, rib or layer can drop an entry, so it triggers a
            // refresh of all legends.
            IoC.Scene.VisualObjectRemoved += (o, e) => {
                if (e.TargetObjects.Any(obj => {
                    if (!(obj is IRibItem) && !(obj is INode) && !(obj is IRib)) {
                        return obj is ILayer;
                    }
                    return true;
                }))
                    UpdateAllLegendsOnSchema();
            };
        }

        /// <summary>
        /// Populates at once; when ParentNode is still null, PopulateItemList leaves the list
        /// empty. The subscribed Action is static and refreshes every legend, not just this one.
        /// </summary>
        public Legend() {
            PopulateItemList();
            IoC.MessageMediator.Subscribe(Action, this);
        }

        public IEnumerable<LegendItem> Items => _items.AsReadOnly();

        /// <summary>
        /// Casts each node with code CodeValue to Legend, so any node carrying that code must use
        /// this template, or the cast throws.
        /// </summary>
        private static void UpdateAllLegendsOnSchema() {
            foreach (INode legendNode in IoC.Scene.Nodes(CodeValue)) {
                ((Legend) legendNode.Template).PopulateItemList();
                legendNode.Render();
            }
        }

        /// <summary>
        /// Every message other than UpdateLegendMessage is ignored.
        /// </summary>
        static void Action(BRASAREX.WelmeRen.Common.MessageService.Message message) {
            if (!(message is BRASAREX.WelmeRen.Common.MessageService.UpdateLegendMessage))
                return;
            UpdateAllLegendsOnSchema();
        }

        /// <summary>
        /// Clearing comes first, so a legend with no parent node ends up empty rather than stale.
        /// Each section is appended only when its LegendProperties flag on the parent node is set.
        /// </summary>
        private void PopulateItemList() {
            _items.Clear();
            INode parentNode = ParentNode;
            if (parentNode == null)
                return;
            if (LegendProperties.DisplayNodes(parentNode))
                PopulateNodeItems();
            if (LegendProperties.DisplaysRibItems(parentNode))
                PopulateRibItemItems();
            if (!LegendProperties.DisplayRibLayers(parentNode))
                return;
            PopulateRibLayerItems();
        }

        /// <summary>
        /// Returns null when no target frame id is set or no view frame has that id. Callers treat
        /// null as the whole scene.
        /// </summary>
        private IViewFrame TargetViewFrame() {
            Guid? targetViewFrameId = LegendProperties.TargetViewFrameId(ParentNode);
            if (!targetViewFrameId.HasValue)
                return null;
            return IoC.Scene.ViewFrames.FirstOrDefault(f => f.Id == targetViewFrameId.Value);
        }

        /// <summary>
        /// Only visible nodes whose template code is positive count, and when a target frame exists
        /// they must also lie inside it.
        /// </summary>
        private IList<INode> TargetNodes() {
            if (ParentNode == null)
                return new List<INode>();
            IViewFrame targetViewFrame = TargetViewFrame();
            IEnumerable<INode> source = IoC.Scene.VisibleNodes().Where(n => n.Template.Code > 0);
            if (targetViewFrame == null)
                return source.ToList();
            return source.Where(n => n.IsInside(targetViewFrame.Frame)).ToList();
        }

        /// <summary>
        /// Example: a node with code 1006 gives 1001; any other code is returned unchanged.
        /// </summary>
        private int NodeCode(INode node) {
            int code = node.Template.Code;
            if (code != PlanPositionCopyCode)
                return code;
            return PlanPositionCode;
        }

        /// <summary>
        /// Deduplicates by mapped code: the first node with a given code adds all of its tiles,
        /// later nodes with that code add nothing. Tiles with empty text are dropped, yet the code
        /// is still marked as seen.
        /// </summary>
        private void PopulateNodeItems() {
            HashSet<int> hashSet = new HashSet<int>();
            List<NodeLegendItem> templateLegendList = new List<NodeLegendItem>();
            IList<INode> targetNodes = TargetNodes();
            for (int nodeIndex = 0; nodeIndex < targetNodes.Count; ++nodeIndex) {
                INode node = targetNodes[nodeIndex];
                if (node.Template != null && node.Template.LegendTileCount > 0) {
                    int code = NodeCode(node);
                    if (!hashSet.Contains(code)) {
                        for (int tileIndex = 0; tileIndex < node.Template.LegendTileCount; ++tileIndex) {
                            NodeLegendItem nodeLegendItem = new NodeLegendItem(node.Template, tileIndex, this);
                            if (!string.IsNullOrEmpty(nodeLegendItem.Text))
                                templateLegendList.Add(nodeLegendItem);
                        }
                        hashSet.Add(code);
                    }
                }
            }
            // An ordinal comparison uses character codes rather than culture rules, so "B" sorts
            // before "a".
            templateLegendList.Sort((firstTile, secondTile) => string.CompareOrdinal(firstTile.Text, secondTile.Text));
            _items.AddRange(templateLegendList);
        }

        /// <summary>
        /// Visible rib items with a positive template code, narrowed to the target frame when one
        /// is set.
        /// </summary>
        private IList<IRibItem> TargetRibItems() {
            if (ParentNode == null)
                return new List<IRibItem>();
            IViewFrame targetViewFrame = TargetViewFrame();
            IEnumerable<IRibItem> ribItems = IoC.Scene.RibItems().Where(i => i.Template.Code > 0);
            if (targetViewFrame == null)
                return ribItems.Where(o => o.IsVisible).ToList();
            return ribItems.Where(o => o.IsVisible).Where(n => n.IsInside(targetViewFrame.Frame)).ToList();
        }

        /// <summary>
        /// Note nodes, narrowed to the target frame when one is set. Unlike TargetNodes, this does
        /// not filter by visibility.
        /// </summary>
        private IList<INode> TargetNotes() {
            if (ParentNode == null)
                return new List<INode>();
            IViewFrame targetViewFrame = TargetViewFrame();
            IEnumerable<INode> source = IoC.Scene.Nodes(NoteCode);
            if (targetViewFrame == null)
                return source.ToList();
            return source.Where(n => n.IsInside(targetViewFrame.Frame)).ToList();
        }

        private void PopulateRibItemItems() {
            // Predicate reading the "HasDuctwork" custom field. Blank text or text that
            // Convert.ToBoolean cannot parse counts as false, and "True" or "false" in any letter
            // case parse.
            Func<IRib, bool> HasRibsWithDuctsFunc() {
                return rib => {
                    string customField = rib.CustomFields["HasDuctwork"];
                    if (string.IsNullOrWhiteSpace(customField))
                        return false;
                    try {
                        return Convert.ToBoolean(customField);
                    } catch (FormatException) {
                        return false;
                    }
                };
            }

            // Same rule as the duct predicate, applied to the "HasPlumbing" field.
            Func<IRib, bool> HasRibsWithPipesFunc() {
                return rib => {
                    string customField = rib.CustomFields["HasPlumbing"];
                    if (string.IsNullOrWhiteSpace(customField))
                        return false;
                    try {
                        return Convert.ToBoolean(customField);
                    } catch (FormatException) {
                        return false;
                    }
                };
            }

            HashSet<int> hashSet = new HashSet<int>();
            List<RibItemLegendItem> ribLegendList = new List<RibItemLegendItem>();
            // Holds one template per rib item, so repeats are expected here and removed by the
            // code check below.
            List<IRibItemTemplate> templates = TargetRibItems().Select(i => i.Template).ToList();
            // The airflow templates are added whether or not any rib item in scope uses them.
            if (IoC.Scene.HasDisplayModeEnabled(QDirectionsModeId)) {
                templates.Add(IoC.RibItemTemplates.Template(FreshAirflowCode));
                templates.Add(IoC.RibItemTemplates.Template(UsedAirflowCode));
            }
            // The first template seen for each code wins, and a code is marked seen even when its
            // item text is empty and the item is dropped.
            foreach (IRibItemTemplate template in templates)
                if (!hashSet.Contains(template.Code)) {
                    RibItemLegendItem ribItemLegendItem = new RibItemLegendItem(template, this);
                    if (!string.IsNullOrEmpty(ribItemLegendItem.Text))
                        ribLegendList.Add(ribItemLegendItem);
                    hashSet.Add(template.Code);
                }
            // The sort key is category name followed by text, so entries group by category. For
            // example, "Air"+"Valve" sorts before "Water"+"Pump".
            ribLegendList.Sort((firstTile, secondTile) => string.CompareOrdinal(firstTile.RibItemTemplate.CategoryName + firstTile.Text, secondTile.RibItemTemplate.CategoryName + secondTile.Text));
            _items.AddRange(ribLegendList);
            // Duct and pipe entries come after the sorted rib items, at most one of each. Each
            // needs its mode enabled and at least one visible rib in scope with the matching flag.
            bool showDucts = IoC.Scene.HasDisplayModeEnabled(DuctsModeId);
            bool showPipes = IoC.Scene.HasDisplayModeEnabled(PipesModeId);
            if (!showDucts && !showPipes)
                return;
            IViewFrame targetViewFrame = TargetViewFrame();
            IRib[] ribs = (targetViewFrame != null ? IoC.Scene.VisibleRibs().Where(r => r.IsInside(targetViewFrame.Frame)) : IoC.Scene.VisibleRibs()).ToArray();
            if (showDucts && ribs.Any(HasRibsWithDuctsFunc()))
                _items.Add(new RibDuctsLegendItem(this));
            if (!showPipes || !ribs.Any(HasRibsWithPipesFunc()))
                return;
            _items.Add(new RibPipesLegendItem(this));
        }

        /// <summary>
        /// A layer is listed when at least one of its visible ribs lies in scope. Layers keep scene
        /// order and are not sorted, and rib direction display is turned off for every entry.
        /// </summary>
        private void PopulateRibLayerItems() {
            List<RibLayerLegendItem> ribLayerItemList = new List<RibLayerLegendItem>();
            IViewFrame targetViewFrame = TargetViewFrame();
            List<ILayer> layerList = new List<ILayer>();
            foreach (ILayer layer in IoC.Scene.Layers) {
                ILayer ribLayer = layer;
                if (targetViewFrame != null) {
                    if (ribLayer.Ribs().Any(r => {
                        if (r.IsVisible)
                            return r.IsInside(targetViewFrame.Frame);
                        return false;
                    }))
                        layerList.Add(ribLayer);
                } else if (ribLayer.Ribs().Any(r => r.IsVisible))
                    layerList.Add(ribLayer);
            }
            foreach (ILayer ribLayer in layerList)
                ribLayerItemList.Add(new RibLayerLegendItem(ribLayer, this) {
                    DisplayRibDirection = false
                });
            _items.AddRange(ribLayerItemList);
        }

        /// <summary>
        /// Places items row by row across ColumnCount columns, so item i goes to column i mod n and
        /// row i div n. With 3 columns and 5 items, items 0 to 2 fill row 0 and items 3 and 4 sit
        /// in row 1, columns 0 and 1. The first pass finds the widest icon per column. The second
        /// pass stacks items in each column and records column widths. The third pass offsets each
        /// item by the widths of the columns to its left.
        /// </summary>
        private void CalculateItemLocations() {
            int columnCount = LegendProperties.ColumnCount(ParentNode);
            double[] columnWidths = new double[columnCount];
            double[] iconWidths = new double[columnCount];
            double[] columnHeights = new double[columnCount];
            int index = 0;
            foreach (LegendItem legendItem in _items) {
                if (index == columnCount)
                    index = 0;
                double iconWidth = legendItem.IconWidth();
                iconWidths[index] = Math.Max(iconWidths[index], iconWidth);
                ++index;
            }
            int row = 0;
            int column = 0;
            for (int itemIndex = 0; itemIndex < _items.Count; ++itemIndex) {
                LegendItem legendItem = _items[itemIndex];
                if (column == columnCount) {
                    column = 0;
                    ++row;
                }
                legendItem.RowIndex = row;
                legendItem.ColumnIndex = column;
                // Width is assigned before Perimeter is called, so every item in a column is
                // measured with that column's widest icon width.
                legendItem.Width = iconWidths[legendItem.ColumnIndex];
                Rect rect = legendItem.Perimeter();
                // Top accumulates per column, so rows in different columns line up only when the
                // item heights match.
                legendItem.Top = columnHeights[column];
                columnHeights[column] = columnHeights[column] + rect.Height;
                if (rect.Width > columnWidths[column])
                    columnWidths[column] = rect.Width;
                ++column;
            }
            for (int itemIndex = 0; itemIndex < _items.Count; ++itemIndex) {
                LegendItem legendItem = _items[itemIndex];
                // Example: with column widths 40 and 60, an item in column 2 gets 100 added to
                // Left.
                for (int previousColumn = 0; previousColumn < legendItem.ColumnIndex; ++previousColumn)
                    legendItem.Left += columnWidths[previousColumn];
                ++row;
            }
        }

        public override int Code => CodeValue;

        /// <summary>
        /// Returns the Russian text unless the language is English; Description follows the same
        /// rule.
        /// </summary>
        public override string DisplayName {
            get {
                if (!IoC.LanguageIsEnglish)
                    return "Список условных обозначений";
                return "List of Symbols";
            }
        }

        public override string Description {
            get {
                if (!IoC.LanguageIsEnglish)
                    return "Легенда содержит текстовые описания всех условных обозначений, помещенных на схему. Для добавления легенды щелкните в том месте, где будет находиться ее левый верхний угол.";
                return "The list of symbols explains the meaning of all graphical symbols on the schema. Click where the top-left corner of the list should be in order to add one.";
            }
        }

        public override ImageSource Icon => _icon;

        /// <summary>
        /// The rightmost extent of any item, or 0 when there are none; TotalItemHeight does the
        /// same for the bottom edge.
        /// </summary>
        private double TotalItemWidth() {
            if (_items.Count == 0)
                return 0.0;
            return _items.Max(i => i.Left + i.Perimeter().Width);
        }

        private double TotalItemHeight() {
            if (_items.Count == 0)
                return 0.0;
            return _items.Max(i => i.Top + i.Perimeter().Height);
        }

        /// <summary>
        /// Returns a fixed 100 by 20 box until a render cache exists. After that, the height is
        /// title height plus a gap of 10 times items scale plus items height. For example, scale 1,
        /// a title of 14 and items of 80 give 104.
        /// </summary>
        public override Rect Perimeter() {
            if (RenderCache == null)
                return new Rect(0.0, 0.0, 100.0, 20.0);
            FormattedText formattedText = TitleFormattedText();
            double width = Math.Max(TotalItemWidth(), formattedText.Width);
            return new Rect(0.0, 0.0, width, 10.0 * LegendProperties.ItemsScale(ParentNode) + formattedText.Height + TotalItemHeight());
        }

        public override bool RefLinesAreDrawnFromCenter => false;

        /// <summary>
        /// Placeholder text is shown only when the title is empty and there are no items. A blank
        /// title over existing items stays blank.
        /// </summary>
        private FormattedText TitleFormattedText() {
            string text = LegendProperties.Title(ParentNode);
            if (string.IsNullOrEmpty(text) && !_items.Any())
                text = "<Пустая легенда>";
            return RenderCache.FormattedText(text, IoC.RenderCache.Typeface(LegendProperties.TitleFontFamily(ParentNode), LegendProperties.TitleFontIsItalic(ParentNode), LegendProperties.TitleFontIsBold(ParentNode)), LegendProperties.TitleFontSize(ParentNode), RenderCache.SolidColorBrush(LegendProperties.TitleFontColor(ParentNode)));
        }

        /// <summary>
        /// Centres the title over the items and clamps at 0 when the title is wider. For example,
        /// items 200 wide and a title 120 wide give x = 40.
        /// </summary>
        private Point LegendTitleLocation(FormattedText legendTitle) {
            return new Point(Math.Max((TotalItemWidth() - legendTitle.Width) / 2.0, 0.0), 0.0);
        }

        /// <summary>
        /// UpdateContent runs before any drawing, so Perimeter reflects the current items. The
        /// white background is drawn first, with a translucent gray overlay when selected.
        /// </summary>
        public override void OnRender(DrawingContext ctx) {
            if (ParentNode == null || !IsVisible)
                return;
            UpdateContent();
            ctx.DrawRectangle(RenderCache.SolidColorBrush(Colors.White), null, Perimeter());
            if (ParentNode.IsSelected)
                ctx.DrawRectangle(RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6), null, Perimeter());
            FormattedText formattedText = TitleFormattedText();
            Point startPoint = LegendTitleLocation(formattedText);
            ctx.DrawGeometry(RenderCache.SolidColorBrush(LegendProperties.TitleFontColor(ParentNode)), null, RenderCache.FormattedTextGeometry(formattedText, startPoint));
            // The vertical offset matches the title height plus gap used in Perimeter, so the
            // items sit inside the drawn background. Pop removes this transform afterwards.
            ctx.PushTransform(new TranslateTransform() {
                Y = formattedText.Height + 10.0 * LegendProperties.ItemsScale(ParentNode)
            });
            foreach (LegendItem legendItem in _items)
                legendItem.Render(ctx);
            ctx.Pop();
        }

        public void UpdateContent() {
            PopulateItemList();
            CalculateItemLocations();
        }

        /// <summary>
        /// Multiplies the scale by 1.05 and rounds it to four decimals, so 1.0 becomes 1.05. A step
        /// past the upper limit is rejected and the stored scale stays as it was; the method
        /// returns true only when it stores a value.
        /// </summary>
        public override bool Enlarge() {
            if (ParentNode == null)
                return false;
            double itemsScale = LegendProperties.ItemsScale(ParentNode) * 1.05;
            itemsScale = Math.Round(itemsScale, 4);
            if (itemsScale > 500.0.FromScreenScale())
                return false;
            LegendProperties.SetItemsScale(ParentNode, itemsScale);
            return true;
        }

        /// <summary>
        /// Divides the scale by 1.05 with the same rounding, so 1.05 becomes 1.0. A step below the
        /// lower limit is rejected.
        /// </summary>
        public override bool Reduce() {
            if (ParentNode == null)
                return false;
            double itemsScale = LegendProperties.ItemsScale(ParentNode) / 1.05;
            itemsScale = Math.Round(itemsScale, 4);
            if (itemsScale < 10.0.FromScreenScale())
                return false;
            LegendProperties.SetItemsScale(ParentNode, itemsScale);
            return true;
        }

        /// <summary>
        /// Returns a fresh legend with an empty item list; the settings read through
        /// LegendProperties come from the parent node, not from this object.
        /// </summary>
        public override INodeTemplate Copy() {
            return new Legend();
        }

        public override double OrderIndex => 6.0;

        /// <summary>
        /// Ties the legend's visibility to the legend display mode.
        /// </summary>
        public override Guid? DisplayModeId => DisplayLegendMode.ModeId;
    }
}
