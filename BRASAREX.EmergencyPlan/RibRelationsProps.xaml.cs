/*
 * Properties-panel section that lists the positions linked to a single selected rib in one of four
 * ways: hazard location, main escapeway, reserve escapeway or rescue route. Initialize takes a
 * snapshot of the selected ribs and fills the list for the kind chosen last. The radio-button
 * handler changes that kind and fills the list again. Each item is subscribed so it drops out of
 * the bound collection when it reports its link deleted, and hovering an item highlights or
 * unhighlights its position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal partial class RibRelationsProps : UserControl, IVisualObjectPropertiesSection
    {
        private enum RibRelationTypes
        {
            HazardLocation,
            MainEscapeways,
            ReserveEscapeways,
            RescueRoutes
        }

        /// <summary>
        /// Static, so the kind picked last is shared by all instances and reused on the next
        /// Initialize; until a button is picked it is HazardLocation, the first enum member.
        /// </summary>
        private static RibRelationTypes _lastRelationType;

        public RibRelationsProps()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Snapshot of the applicable selected ribs; the list is filled only when it holds exactly
        /// one rib.
        /// </summary>
        readonly List<IRib> _editedRibs = new List<IRib>();
        /// <summary>
        /// Bound to the list box in Initialize; it is rebuilt on each fill and shrinks one item at
        /// a time on deletion.
        /// </summary>
        private readonly SmartCollection<RibPositionRelationVM> _relations = new SmartCollection<RibPositionRelationVM>();

        #region Implementation of IVisualObjectPropertiesSection

        public Guid Id => new Guid("7ef79337-34b7-48e3-a0d6-4cac1eb30968");

        public double OrderIndex => 2;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Related Hazards";
                else
                    return "Связи с позициями";
            }
        }

        public Guid TabId => new Guid("eef6070e-c2ec-4950-9fba-49c88908517f");

        public string TabDisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Hazards";
                else
                    return "Позиции";
            }
        }

        public double TabOrderIndex => 4;

        public FrameworkElement UI => this;

        public bool IsApplicable(IVisualObject visualObject)
        {
            // A rib qualifies only while none of its inner nodes is selected; SelectedRibs filters
            // the scene selection with the same test.
            var rib = visualObject as IRib;
            return rib != null && !rib.HasInnerNodeSelected;
        }

        private IEnumerable<IRib> SelectedRibs => IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRib>();

        public void RegisterEventHandlers()
        {

        }

        public void Initialize(IVisualObject visualObject)
        {
            _editedRibs.Clear();
            _editedRibs.AddRange(SelectedRibs);

            _lbPositionRelations.DataContext = _relations;
            // Clearing before the count checks means that selecting no rib or several ribs leaves
            // an empty list rather than the previous rib's relations.
            _relations.Clear();

            if (!_editedRibs.Any())
                return;

            if (_editedRibs.Count > 1)
                return;

            var rib = _editedRibs.First();
            PopulateRibRelations(rib, _lastRelationType);
        }

        private void PopulateRibRelations(IRib rib, RibRelationTypes relationType)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");

            _relations.Clear();
            // All four kinds scan every position in the scene, sorted by name, and keep only the
            // links whose rib id matches, so the work grows with the number of positions.
            var positionList = IoC.Scene.Nodes(Position.CodeValue).OrderBy(p => PositionProperties.Name(p)).ToList();

            // The checks are independent, but a value matches only one of them, so one kind is
            // loaded per call.
            if (relationType == RibRelationTypes.HazardLocation)
                PopulateRibLinks(rib, positionList);

            if (relationType == RibRelationTypes.MainEscapeways)
                PopulateEscapeWays(rib, positionList, false);

            if (relationType == RibRelationTypes.ReserveEscapeways)
                PopulateEscapeWays(rib, positionList, true);

            if (relationType == RibRelationTypes.RescueRoutes)
                PopulateRescueRoutes(rib, positionList);
        }

        private void PopulateRescueRoutes(IRib rib, IList<INode> positionList)
        {
            // The sort is by rescue party id only; LINQ OrderBy is stable, so routes of the same
            // party keep the position-name order.
            var posRescueRoutes =
                positionList.SelectMany(p => PositionProperties.RescueRoutes(p))
                    .Where(l => l.RibId == rib.Id)
                    .OrderBy(l => l.RescuePartyId);

            foreach (var link in posRescueRoutes)
            {
                if (link.Position != null)
                {
                    var relationVM = new RescueRoutePositionRelationVM(RibPositionRelationVM.Modes.Positions, rib, link.Position, link);
                    AddPositionRelation(relationVM);
                }
            }
        }

        private void PopulateEscapeWays(IRib rib, IList<INode> positionList, bool isReserve)
        {
            // The flag used to filter and the isReserve handed to each item agree, so an item from
            // the reserve list deletes a reserve escapeway.
            var posEscapeWays = positionList.SelectMany(p => PositionProperties.Escapeways(p)).Where(l => l.RibId == rib.Id).ToList();
            if (!isReserve)
                posEscapeWays = posEscapeWays.Where(l => l.IsMain).ToList();
            else
                posEscapeWays = posEscapeWays.Where(l => l.IsReserve).ToList();

            foreach (var link in posEscapeWays)
            {
                if (link.Position != null)
                {
                    var relationVM = new EscapewayPositionRelationVM(RibPositionRelationVM.Modes.Positions, rib, link.Position, link, isReserve);
                    AddPositionRelation(relationVM);
                }
            }
        }

        private void PopulateRibLinks(IRib rib, IList<INode> positionList)
        {
            // ToList makes one pass over the scan, which the two loops below then reuse.
            var posRibs = positionList.SelectMany(p => PositionProperties.Ribs(p)).Where(l => l.RibId == rib.Id).ToList();

            // Coloured links come first and the rest after, each group in position-name order;
            // because the two filters exclude each other, no link is listed twice.
            foreach (var link in posRibs.Where(l => l.HasPositionColor))
            {
                if (link.Position != null)
                {
                    var relationVM = new PositionLocationRelationVM(RibPositionRelationVM.Modes.Positions, rib, link.Position, link);
                    AddPositionRelation(relationVM);
                }
            }

            foreach (var link in posRibs.Where(l => !l.HasPositionColor))
            {
                if (link.Position != null)
                {
                    var relationVM = new PositionLocationRelationVM(RibPositionRelationVM.Modes.Positions, rib, link.Position, link);
                    AddPositionRelation(relationVM);
                }
            }
        }

        private void AddPositionRelation(RibPositionRelationVM relationVM)
        {
            // Ties removal from the list to the item's own deletion event.
            relationVM.LinkWasDeleted += OnPositionLinkDeletion;
            _relations.Add(relationVM);
        }

        private void OnPositionLinkDeletion(object sender, EventArgs e)
        {
            var relationVM = (RibPositionRelationVM)sender;
            // The Contains check skips an item that is already gone, for example after a refill
            // cleared the list.
            if (_relations.Contains(relationVM))
                _relations.Remove(relationVM);
        }

        #endregion

        #region Implementation of ISceneCommand Save()

        public ISceneCommand Save()
        {
            return null;
        }

        #endregion

        #region Implementation of IPropertiesPanelWithBorder

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => true;

        #endregion

        private void RelationTypeChanged(object sender, RoutedEventArgs e)
        {
            // The first checked button wins; if none is checked, the previous kind is kept.
            if (_rbPositionRibs.IsChecked == true)
                _lastRelationType = RibRelationTypes.HazardLocation;
            else if (_rbMainEscapeways.IsChecked == true)
                _lastRelationType = RibRelationTypes.MainEscapeways;
            else if (_rbReserveEscapeways.IsChecked == true)
                _lastRelationType = RibRelationTypes.ReserveEscapeways;
            else if (_rbRescueRoutes.IsChecked == true)
                _lastRelationType = RibRelationTypes.RescueRoutes;

            // The list is refilled only when exactly one rib is being edited, as in Initialize;
            // otherwise the new kind is only remembered for later.
            if (_editedRibs.Count == 1)
                PopulateRibRelations(_editedRibs.First(), _lastRelationType);
        }

        private void RelationMouseEnter(object sender, MouseEventArgs e)
        {
            // Only list-box items whose DataContext is a relation item react; any other sender is
            // ignored.
            var relationListBoxItem = sender as ListBoxItem;
            if (relationListBoxItem == null)
                return;
            var relation = relationListBoxItem.DataContext as RibPositionRelationVM;
            if (relation == null)
                return;
            // The command gets no parameter, and the leave handler below undoes the highlight in
            // the same way.
            relation.HighlightPositionCommand.Execute(null);
        }

        private void RelationMouseLeave(object sender, MouseEventArgs e)
        {
            var relationListBoxItem = sender as ListBoxItem;
            if (relationListBoxItem == null)
                return;
            var relation = relationListBoxItem.DataContext as RibPositionRelationVM;
            if (relation == null)
                return;
            relation.UnhighlightPositionCommand.Execute(null);
        }
    }
}
