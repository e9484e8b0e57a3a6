/*
 * Shows the scene ribs linked to one selected position node, under one of four relation types:
 * position ribs, main escapeways, reserve escapeways or rescue routes. Initialize keeps the
 * applicable selected nodes and fills the bound list only when exactly one is selected. The radio
 * handler stores the chosen type in a static field, so every instance and every later Initialize
 * reuses it. Choosing list rows replaces the schema selection with their ribs, hovering a row
 * highlights its rib, and the copy button puts a text description of the ribs or of the found
 * paths on the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BRASAREX.EmergencyPlan;
using BRASAREX.EmergencyPlan.Enums;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using BRASAREX.PrintEngine;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    ///     Interaction logic for PositionRelationsProps.xaml
    /// </summary>
    internal partial class PositionRelationsProps : UserControl, IVisualObjectPropertiesSection
    {
        /// <summary>
        /// Static, so the chosen relation type survives across instances and across Initialize
        /// calls.
        /// </summary>
        private static PositionRelationTypes _lastRelationType;
        /// <summary>
        /// Filled in Initialize; population runs only when it holds exactly one node.
        /// </summary>
        private readonly List<INode> _editedPositions = new List<INode>();

        /// <summary>
        /// Bound as the list box DataContext; cleared and refilled on each population.
        /// </summary>
        private readonly SmartCollection<RibPositionRelationVM> _relations = new SmartCollection<RibPositionRelationVM>();

        public PositionRelationsProps()
        {
            InitializeComponent();
        }

        public Guid Id => new Guid("471ac5cc-41ac-40b2-9e3b-8598855bc443");
        public double OrderIndex => 1;
        public string DisplayName => IoC.LanguageIsEnglish ? "Related Airways" : "Связи с выработками";
        public Guid TabId => new Guid("b61ff905-29fd-4f32-afd9-a6805944e4a1");
        public string TabDisplayName => IoC.LanguageIsEnglish ? "Airways" : "Выработки";
        public double TabOrderIndex => 4;
        public FrameworkElement UI => this;

        /// <summary>
        /// Keeps scene objects that pass IsApplicable, and OfType also drops anything that is not
        /// an INode.
        /// </summary>
        private IEnumerable<INode> SelectedPositions =>
            IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<INode>();

        /// <summary>
        /// Relation items whose ribs this control put into the scene selection; the hover handlers
        /// skip these rows.
        /// </summary>
        private List<RibPositionRelationVM> SelectedItemsOnSchema
        {
            get;
            set;
        }

        /// <summary>
        /// True only for an INode whose ItemCode matches the Position or PositionCopy code; any
        /// other object gives false.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is INode && (((INode) visualObject).ItemCode == Position.CodeValue 
                                             || ((INode) visualObject).ItemCode == PositionCopy.CodeValue);
        }

        public void RegisterEventHandlers()
        {
        }

        public void Initialize(IVisualObject visualObject)
        {
            // Reset first so the hover and deselect logic start from an empty list for the new
            // selection.
            SelectedItemsOnSchema = new List<RibPositionRelationVM>();

            _editedPositions.Clear();
            _editedPositions.AddRange(SelectedPositions);

            // The list is cleared and rebound even when nothing gets shown, so relations of a
            // previous position don't stay visible.
            _relations.Clear();
            _lbPositionRelations.DataContext = _relations;

            // With no selection or with several positions selected, the list stays empty.
            if (!_editedPositions.Any()) return;

            if (_editedPositions.Count > 1) return;

            var position = PositionProperties.MainPosition(_editedPositions.First());
            PopulatePositionRelations(position, _lastRelationType);
        }

        /// <summary>
        /// Each value matches at most one of these checks; a value matching none leaves the list
        /// empty.
        /// </summary>
        private void PopulatePositionRelations(INode position, PositionRelationTypes relationType)
        {
            _relations.Clear();

            if (relationType == PositionRelationTypes.PositionRibs)
            {
                PopulateHazardLocation(position);
            }
            if (relationType == PositionRelationTypes.MainEscapeway)
            {
                PopulateEscapeways(position, false);
            }
            if (relationType == PositionRelationTypes.ReserveEscapeway)
            {
                PopulateEscapeways(position, true);
            }
            if (relationType == PositionRelationTypes.RescueRoutes)
            {
                PopulateRescueRoutes(position);
            }
        }

        private void PopulateRescueRoutes(INode position)
        {
            // Pairs each rescue-route link with its scene rib, drops links whose rib isn't found,
            // and sorts by the distance from the rib's start node to the position, then by rescue
            // party id. The query is deferred, so it runs once for allRibs and again in the loop.
            var routes = PositionProperties.RescueRoutes(position)
                .Select(l => new { Link = l, Rib = IoC.Scene.Rib(l.RibId) })
                .Where(l => l.Rib != null)
                .OrderBy(l => l.Rib.FromNode.Location.DistanceTo(position.Location))
                .ThenBy(l => l.Link.RescuePartyId);

            // Every item receives the full rib list of this population, not just its own rib.
            var allRibs = routes.Select(s => s.Rib).ToList();

            foreach (var item in routes)
            {
                var relationVM = new RescueRoutePositionRelationVM(RibPositionRelationVM.Modes.Ribs, item.Rib, position, item.Link);
                AddPositionRelation(relationVM, allRibs);
            }
        }

        private void PopulateEscapeways(INode position, bool isReserve)
        {
            // Sorted by distance before filtering, so the main or reserve subset keeps distance
            // order: main links at 5 and 1 plus a reserve link at 2 give main items in the order
            // 1, 5.
            var escapeWays = PositionProperties.Escapeways(position)
                .Select(l => new { Link = l, Rib = IoC.Scene.Rib(l.RibId) })
                .Where(l => l.Rib != null)
                .OrderBy(l => l.Rib.FromNode.Location.DistanceTo(position.Location))
                .ToList();

            if (!isReserve)
            {
                escapeWays = escapeWays.Where(l => l.Link.IsMain).ToList();
            }
            else
            {
                escapeWays = escapeWays.Where(l => l.Link.IsReserve).ToList();
            }

            // Holds only the ribs of the chosen main or reserve kind.
            var allRibs = escapeWays.Select(s => s.Rib).ToList();

            foreach (var item in escapeWays)
            {
                var relationVM = new EscapewayPositionRelationVM(RibPositionRelationVM.Modes.Ribs, item.Rib, position, item.Link, isReserve);
                AddPositionRelation(relationVM, allRibs);
            }
        }

        private void PopulateHazardLocation(INode position)
        {
            // Unlike the escapeway case, no link is filtered out here, so allRibs covers both
            // colored and uncolored links.
            var allLinks = PositionProperties.Ribs(position)
                .Select(l => new {Link = l, Rib = IoC.Scene.Rib(l.RibId)})
                .Where(l => l.Rib != null)
                .OrderBy(l => l.Rib.FromNode.Location.DistanceTo(position.Location))
                .ToList();

            var allRibs = allLinks.Select(s => s.Rib).ToList();

            // Two passes put links with a position color first, and each group keeps its distance
            // order: colored links at 3 and 5 and an uncolored one at 1 are listed as 3, 5, 1.
            foreach (var item in allLinks.Where(l => l.Link.HasPositionColor))
            {
                var relationVM = new PositionLocationRelationVM(RibPositionRelationVM.Modes.Ribs, item.Rib, position,
                    item.Link);
                AddPositionRelation(relationVM, allRibs);
            }

            foreach (var item in allLinks.Where(l => !l.Link.HasPositionColor))
            {
                var relationVM = new PositionLocationRelationVM(RibPositionRelationVM.Modes.Ribs, item.Rib, position,
                    item.Link);
                AddPositionRelation(relationVM, allRibs);
            }
        }

        /// <summary>
        /// The deletion subscription lets an item drop itself from the list; all items of one
        /// population share the same rib list.
        /// </summary>
        private void AddPositionRelation(RibPositionRelationVM relationVM, List<IRib> allRibs)
        {
            relationVM.LinkWasDeleted += OnPositionLinkDeletion;
            relationVM.PositionRibs = allRibs;
            _relations.Add(relationVM);
        }

        private void OnPositionLinkDeletion(object sender, EventArgs e)
        {
            // Only an item still in the current list is removed; items from an earlier population
            // are ignored.
            var relation = (RibPositionRelationVM) sender;

            if (_relations.Contains(relation))
            {
                _relations.Remove(relation);
            }
        }

        /// <summary>
        /// This section gives no scene command on save.
        /// </summary>
        public ISceneCommand Save()
        {
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => true;

        /// <summary>
        /// Clears the schema selection made from the old list before the list is rebuilt. If no
        /// radio button is checked, the stored type keeps its previous value.
        /// </summary>
        private void RelationTypeChanged(object sender, RoutedEventArgs e)
        {
            DeselectRibsOnSchema();
            _btCopyDescription.Visibility = Visibility.Visible;

            if (_rbPositionRibs.IsChecked == true)
            {
                _lastRelationType = PositionRelationTypes.PositionRibs;
            }
            else if (_rbMainEscapeways.IsChecked == true)
            {
                _lastRelationType = PositionRelationTypes.MainEscapeway;
            }
            else if (_rbReserveEscapeways.IsChecked == true)
            {
                _lastRelationType = PositionRelationTypes.ReserveEscapeway;

            }
            else if (_rbRescueRoutes.IsChecked == true)
            {
                _lastRelationType = PositionRelationTypes.RescueRoutes;
            }

            // As in Initialize, the stored node is first mapped to its main position.
            if (_editedPositions.Count == 1)
            {
                var position = PositionProperties.MainPosition(_editedPositions.First());
                PopulatePositionRelations(position, _lastRelationType);
            }
        }

        private void RelationMouseEnter(object sender, MouseEventArgs e)
        {
            var li = sender as ListBoxItem;
            var vm = li?.DataContext as RibPositionRelationVM;
            if (vm == null) return;

            // A row whose rib is selected on the schema is left alone, so entering and leaving
            // that row doesn't change its highlight.
            if (SelectedItemsOnSchema.Any(a => a.Id == vm.Id)) return;

            vm.HighlightRibCommand.Execute(null);
        }

        private void RelationMouseLeave(object sender, MouseEventArgs e)
        {
            var li = sender as ListBoxItem;
            var vm = li?.DataContext as RibPositionRelationVM;
            if (vm == null) return;

            // Same guard as on enter, so leaving a selected row doesn't unhighlight its rib.
            if (SelectedItemsOnSchema.Any(a => a.Id == vm.Id)) return;

            vm.UnhighlightRibCommand.Execute(null);
        }

        private void CopyPathDescription(object sender, RoutedEventArgs e)
        {
            // Uses the stored node as is, not the main position that population uses.
            var position = _editedPositions.FirstOrDefault();
            if (position == null)
            {
                return;
            }

            ErPathSelectionTask selectionTask;

            // The three path types build a search task; PositionRibs copies rib names and returns,
            // and any other value returns without copying.
            switch (_lastRelationType)
            {
                case PositionRelationTypes.MainEscapeway:

                    selectionTask = new ErPathSelectionTask(position, new EscapewayPath {IsReserve = false});
                    break;
                case PositionRelationTypes.ReserveEscapeway:

                    selectionTask = new ErPathSelectionTask(position, new EscapewayPath {IsReserve = true});
                    break;
                case PositionRelationTypes.RescueRoutes:

                    selectionTask = new ErPathSelectionTask(position, new EscapewayPath { IsRescueRoutes = true });
                    break;

                case PositionRelationTypes.PositionRibs:

                    // Applies only when the position name isn't blank; it keeps relations whose
                    // PositionNumber equals that name, then trims and de-duplicates rib names: "A
                    // ", "B", "A" give "A, B".
                    var ribNames = 
                        _relations
                        .Where(w => !string.IsNullOrEmpty(position.Name().Trim()) && w.PositionNumber.Equals(position.Name()))
                        .Select(s => s.Rib.Name.Trim())
                        .Distinct();

                    CommonUtils.CopyToClipboard(string.Join(", ", ribNames));

                    return;

                default:
                    return;
            }

            if (selectionTask.PathType.IsRescueRoutes)
            {
                selectionTask.FindRescueRoutesPaths();
            }
            else if (_lastRelationType == PositionRelationTypes.MainEscapeway || _lastRelationType == PositionRelationTypes.ReserveEscapeway)
            {
                selectionTask.FindPathsEscapeWays();
            }
            else
            {
                selectionTask.FindPaths();
            }

            var header = IoC.LanguageIsEnglish ? "Path Search" : "Поиск путей";
            var text = IoC.LanguageIsEnglish ? "Found {0} paths." : "Найдено путей: {0}.";

            // The reported count covers every found path, including any whose text is later
            // skipped.
            IoC.Notification?.Notify(header, string.Format(text, selectionTask.Paths.Count));

            var pathsFormatter = new ErPathsFormatter(selectionTask.Paths.ToArray());
            var result = string.Empty;

            // Each rescue path gets its own block headed by the party name, and blocks are
            // separated by a blank line.
            if (selectionTask.PathType.IsRescueRoutes)
            {
                foreach (var path in pathsFormatter.Paths)
                {
                    var pathText = PreparePathString(path);

                    if (!string.IsNullOrEmpty(pathText))
                    {
                        result += (IoC.LanguageIsEnglish ? "Group of rescuers: " : "Группа спасателей: ") + path.PartyName + "\r\n" + pathText + "\r\n\r\n";
                    }
                }
            }
            else if (_lastRelationType == PositionRelationTypes.MainEscapeway || _lastRelationType == PositionRelationTypes.ReserveEscapeway)
            {
                // The counter grows only for paths that are written, so the numbers have no gaps.
                var i = 1;

                foreach (var path in pathsFormatter.Paths)
                {
                    var pathText = PreparePathString(path);

                    if (!string.IsNullOrEmpty(pathText))
                    {
                        result += (IoC.LanguageIsEnglish ? $"Path {i++}: " : $"Путь {i++}: ") + pathText + "\r\n\r\n";
                    }

                }
            }
            else
            {
                result = pathsFormatter.ToString();
            }

            CommonUtils.CopyToClipboard(result);
        }

        /// <summary>
        /// Prefers the distinct non-empty rib names; if none exist it uses the distinct numbers, so
        /// numbers "12", "12", "7" give "12, 7"; if neither exists it uses a fixed message.
        /// </summary>
        private static string PreparePathString(ErPath item)
        {
            var pathText = string.Join(", ",
                item.Ribs.Where(w => !string.IsNullOrEmpty(w.Name)).Select(s => s.Name).Distinct().ToArray());

            if (string.IsNullOrEmpty(pathText))
            {
                pathText = string.Join(", ",
                    item.Ribs.Where(w => !string.IsNullOrEmpty(w.Number)).Select(s => s.Number).Distinct().ToArray());
            }

            if (string.IsNullOrEmpty(pathText))
            {
                pathText = IoC.LanguageIsEnglish ? "the path contains no named airways" : "путь не содержит именованных выработок";
            }

            return pathText;
        }

        /// <summary>
        /// Deselection runs before selection so the schema selection matches the list box selection
        /// exactly.
        /// </summary>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(sender is ListBox listBox)) return;

            DeselectRibsOnSchema();
            SelectRibsOnSchema(listBox.SelectedItems);
        }

        /// <summary>
        /// SupressTabChange is set here and cleared only in OnUnloaded. The list is replaced after
        /// the ribs leave the scene selection.
        /// </summary>
        private void DeselectRibsOnSchema()
        {
            IoC.Scene.SupressTabChange = true;
            IoC.Scene.RemoveSelectedObject(SelectedItemsOnSchema.Select(s => s.Rib).ToArray());
            IoC.Scene.RaiseSelectionChanged();
            SelectedItemsOnSchema = new List<RibPositionRelationVM>();
        }

        /// <summary>
        /// Each item loses its hover highlight and the view moves to its rib, so with several items
        /// the view ends at the last one. The ribs are then added in one AddSelectedObjectsCommand
        /// with NotChangeTab, wrapped in a ContainerCommand that is executed and registered.
        /// </summary>
        private void SelectRibsOnSchema(System.Collections.IEnumerable items)
        {
            foreach (var item in items)
            {
                if (item is RibPositionRelationVM vm)
                {
                    vm?.UnhighlightRibCommand.Execute(null);
                    IoC.Scene.MoveToLocation(vm.Rib.SearchableLocation());
                    SelectedItemsOnSchema.Add(vm);
                }
            }

            if (SelectedItemsOnSchema.Count > 0)
            {
                new ContainerCommand((string)null,
                    new AddSelectedObjectsCommand(SelectedItemsOnSchema.Select(s => s.Rib).ToArray()) { NotChangeTab = true }).Execute().Register();
            }
        }

        /// <summary>
        /// Unhighlights the remembered ribs and restores SupressTabChange. The null check covers an
        /// unload before any Initialize.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (SelectedItemsOnSchema == null)
            {
                return;
            }

            foreach (var item in SelectedItemsOnSchema)
            {
                item?.UnhighlightRibCommand.Execute(null);
            }

            IoC.Scene.SupressTabChange = false;
        }
    }
}
