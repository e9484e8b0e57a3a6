/*
 * A WPF property-panel section that edits wall heat-exchange settings for one or more selected
 * ribs at once. Initialize gathers the applicable ribs from the scene selection. For each setting
 * it shows the common value when every rib agrees, or an indeterminate state when they differ:
 * index -1, a null checkbox or no selected item. Save writes the controls back to every captured
 * rib, skipping any field still left indeterminate, so mixed values survive unless the user picks
 * one. The heat-model combo feeds the distribution combo through DisplayHeatDistribution, so the
 * model list must be filled before distributions are listed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
    partial class RibWallHeatProps : UserControl, IVisualObjectPropertiesSection
    {
        /// <summary>
        /// Ribs captured by the last Initialize; Save writes to exactly these, not to whatever the
        /// scene selection is when Save runs.
        /// </summary>
        private readonly List<IRib> _editedRibs = new List<IRib>();

        public RibWallHeatProps()
        {
            InitializeComponent();
            // Initialize also calls this handler directly, so the wall-model group is right even
            // when the index it sets equals the old one.
            _cbWallTCalcType.SelectionChanged += CbWallTCalcTypeSelectionChanged;
        }

        #region ISceneUIElement Members

        public Guid Id
        {
            get
            {
                return new Guid("7e2d26d5-00b2-4b76-b671-f694e502289f");
            }
        }

        public double OrderIndex
        {
            get { return 1; }
        }

        public string DisplayName
        {
            get 
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Heat From Walls";
                }
                else
                {
                    return "Теплообмен со стенками";
                }
            }
        }

        #endregion

        #region IVisualObjectPropertiesSection Members

        public Guid TabId
        {
            get { return new Guid("245b5380-bb0e-4730-ad76-0225567acf69"); }
        }

        public string TabDisplayName
        {
            get { return IoC.Language.Text(CommonUITextModule.HeatId); }
        }

        public double TabOrderIndex
        {
            get { return 3; }
        }

        public FrameworkElement UI
        {
            get { return this; }
        }

        public bool IsApplicable(IVisualObject visualObject)
        {
            // A rib with one of its inner nodes selected is excluded, as is any object that is not
            // an IRib.
            return ((visualObject as IRib) != null) && (!((IRib)visualObject).HasInnerNodeSelected);
        }

        private IEnumerable<IRib> SelectedRibs
        {
            get
            {
                // Filters the whole scene selection, so the object passed to Initialize is not
                // used by itself.
                return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRib>();
            }
        }

        public void RegisterEventHandlers()
        {}
        
        public void Initialize(IVisualObject visualObject)
        {
            // Rebuilt on every call; with no applicable ribs it returns before touching any
            // control, so they keep their previous contents.
            _editedRibs.Clear();
            _editedRibs.AddRange(SelectedRibs);
            if (!_editedRibs.Any()) return;
            var firstRib = _editedRibs.First();

            // If every rib shares the first rib's type, the combo shows it; otherwise -1 marks it
            // as mixed. For example, one ByDesign rib and one ByHeatSurvey rib give -1, and Save
            // then leaves each rib's own type alone.
            if (_editedRibs.All(r => RibHeatProperties.HeatCalculationType(r) == RibHeatProperties.HeatCalculationType(firstRib)))
            {
                switch (RibHeatProperties.HeatCalculationType(firstRib))
                {
                    case RibHeatCalculationTypes.ByDesign:
                        _cbCalcType.SelectedIndex = 0;
                        break;
                    case RibHeatCalculationTypes.ByHeatSurvey:
                        _cbCalcType.SelectedIndex = 1;
                        break;
                }
            }
            else _cbCalcType.SelectedIndex = -1;
            // Called directly so the design and survey groups match the index just set; the
            // handler reads only the combo, so null event arguments are enough.
            CbCalcTypeChanged(this, null);

            // Each box receives every edited rib plus a getter, so it can build its shown value
            // from all of them.
            _tbUntouchedRockT.Configure(AirTemperatureQuantity.IdValue, _editedRibs.Cast<IVisualObject>(),  
                rib => RibHeatProperties.VirginRockT((IRib)rib),
                0.01);
            _tbAirQ.Configure(AirQQuantity.IdValue, _editedRibs.Cast<IVisualObject>(),
                rib => RibHeatProperties.TSurveyQ((IRib)rib),
                0.01);
            _tbAirTDelta.Configure(AirTemperatureDeltaQuantity.IdValue, _editedRibs.Cast<IVisualObject>(),
                rib => RibHeatProperties.TSurveyAirTDelta((IRib)rib),
                0.01);
            _tbHeatTransferFactor.Configure(RockHeatTransferFactorQuantity.IdValue, _editedRibs.Cast<IVisualObject>(),
                rib => RibHeatProperties.HeatTransferFactor((IRib)rib),
                0.01);
            _tbHeatTransferFactorQ.Configure(AirQQuantity.IdValue, _editedRibs.Cast<IVisualObject>(),
                rib => RibHeatProperties.HeatTransferFactorQ((IRib)rib),
                0.1);
            
            _tbHeatTransferFactorS.Configure(RibCrossAreaQuantity.IdValue, _editedRibs, 
                r => RibHeatProperties.HeatTransferFactorS(r), 
                0.01);
            _tbHeatTransferFactorP.Configure(RibPerimeterQuantity.IdValue, _editedRibs,
                r => RibHeatProperties.HeatTransferFactorP(r),
                0.1);

            if (_editedRibs.All(r => RibHeatProperties.WallTCalculationType(r) == RibHeatProperties.WallTCalculationType(firstRib)))
            {
                switch (RibHeatProperties.WallTCalculationType(firstRib))
                {
                    case RibWallTCalculationTypes.FromRibNodes:
                        _cbWallTCalcType.SelectedIndex = 0;
                        break;
                    case RibWallTCalculationTypes.FromRockHeatModel:
                        _cbWallTCalcType.SelectedIndex = 1;
                        break;
                }
            }
            else _cbWallTCalcType.SelectedIndex = -1;
            CbWallTCalcTypeSelectionChanged(this, null);

            // Null marks ribs that disagree; Save skips a null checkbox, so the mixed flag stays
            // unchanged.
            if (_editedRibs.All(r => RibHeatProperties.WallHeatModelIsDynamic(r) == RibHeatProperties.WallHeatModelIsDynamic(firstRib)))
            {
                _cbHeatModelIsDynamic.IsChecked = RibHeatProperties.WallHeatModelIsDynamic(firstRib);
            }
            else _cbHeatModelIsDynamic.IsChecked = null;

            if (_editedRibs.All(r => RibHeatProperties.WallHeatIsSaved(r) == RibHeatProperties.WallHeatIsSaved(firstRib)))
            {
                _cbWallHeatIsSaved.IsChecked = RibHeatProperties.WallHeatIsSaved(firstRib);
            }
            else _cbWallHeatIsSaved.IsChecked = null;
            // Runs after both checkboxes are set: the "saved" checkbox and its label are shown
            // only when dynamic is checked true, and a mixed (null) state hides them.
            CbHeatModelIsDynamicChecked(this, null);
            
            Guid? commonWallHeatModelId = null;
            // If the ribs disagree, the id stays null and no model ends up selected, because null
            // never equals a model's Id.
            if (_editedRibs.All(r => RibHeatProperties.WallHeatModelId(r) == RibHeatProperties.WallHeatModelId(firstRib)))
                commonWallHeatModelId = RibHeatProperties.WallHeatModelId(firstRib);
            _cbWallHeatModel.Items.Clear();
            // Models are listed by DisplayName, and only the one matching the common id is
            // selected.
            foreach (var model in RockHeatModelService.Default.HeatModels.OrderBy(m => m.DisplayName))
            {
                var itm = new ComboBoxItem { Content = model.DisplayName, Tag = model };
                _cbWallHeatModel.Items.Add(itm);
                if (commonWallHeatModelId == model.Id) _cbWallHeatModel.SelectedItem = itm;
            }

            // Must follow the model list, since distributions come from the selected model.
            DisplayHeatDistribution();

            DisplayCalculatedParams();
        }

        private RockHeatModel SelectedHeatModel
        {
            get
            {
                // Null when nothing is selected or the item's Tag is not a RockHeatModel.
                return (_cbWallHeatModel.SelectedItem as ComboBoxItem)?.Tag as RockHeatModel;
            }
        }

        private void DisplayHeatDistribution()
        {
            // Needs at least one edited rib; Initialize's early return ensures this on its own
            // path.
            var firstRib = _editedRibs.First();
            Guid? commonWallHeatDistributionId = null;
            if (_editedRibs.All(r => RibHeatProperties.WallHeatDistributionId(r) == RibHeatProperties.WallHeatDistributionId(firstRib)))
                commonWallHeatDistributionId = RibHeatProperties.WallHeatDistributionId(firstRib);
            _cbWallHeatDistribution.Items.Clear();
            // Without a selected model the combo stays empty, and Save then writes no distribution
            // id. Distributions are listed by DurationInDays.
            if (SelectedHeatModel != null)
            {
                foreach (var distribution in SelectedHeatModel.HeatDistributions.OrderBy(d => d.DurationInDays))
                {
                    var itm = new ComboBoxItem { Content = distribution.DisplayName, Tag = distribution };
                    _cbWallHeatDistribution.Items.Add(itm);
                    if (commonWallHeatDistributionId == distribution.Id) _cbWallHeatDistribution.SelectedItem = itm;
                }
            }
        }

        private void DisplayCalculatedParams()
        {
            // Cleared first so a multi-selection or an empty list shows no stale value left from
            // the previous single rib.
            _tbNonStationaryHeatFactor.SetSelectedValue(null);
            if (_editedRibs.Count > 1) return;     // не отображать, если выбрано несколько выработок
            var rib = _editedRibs.FirstOrDefault();
            if (rib == null) return;
            // Computed for a single rib only.
            _tbNonStationaryHeatFactor.Configure(RockHeatTransferFactorQuantity.IdValue,
                RibHeatProperties.CalculateNonStationaryFactor(rib));
        }
        #endregion


        #region IVisualObjectPropertiesSection members

        public ISceneCommand Save()
        {
            // Every rib reads the same shared controls, so all of them get identical values for
            // each field the user set.
            for (int i = 0; i < _editedRibs.Count; i++)
            {
                var rib = _editedRibs[i];

                // Index -1 (mixed) matches neither branch, which leaves the rib's calculation type
                // unchanged.
                if (_cbCalcType.SelectedIndex == 0) RibHeatProperties.SetHeatCalculationType(rib, RibHeatCalculationTypes.ByDesign);
                else if (_cbCalcType.SelectedIndex == 1) RibHeatProperties.SetHeatCalculationType(rib, RibHeatCalculationTypes.ByHeatSurvey);

                // Rib is declared inside the loop body, so each delegate captures its own rib and
                // writes only to that one.
                _tbUntouchedRockT.ReadValue(AirTemperatureQuantity.IdValue, false, delegate(double? temperature)
                {
                    RibHeatProperties.SetVirginRockT(rib, temperature.Value);
                });
                _tbAirQ.ReadValue(AirQQuantity.IdValue, false, delegate(double? q)
                {
                    RibHeatProperties.SetTSurveyQ(rib, q.Value);
                });
                _tbAirTDelta.ReadValue(AirTemperatureDeltaQuantity.IdValue, false, delegate(double? deltaT)
                {
                    RibHeatProperties.SetTSurveyAirTDelta(rib, deltaT.Value);
                });
                _tbHeatTransferFactor.ReadValue(RockHeatTransferFactorQuantity.IdValue, false, delegate(double? factor)
                {
                    RibHeatProperties.SetHeatTransferFactor(rib, factor.Value);
                });
                _tbHeatTransferFactorQ.ReadValue(AirQQuantity.IdValue, false, delegate(double? q)
                {
                    RibHeatProperties.SetHeatTransferFactorQ(rib, q.Value);
                });
                _tbHeatTransferFactorS.ReadValue(RibCrossAreaQuantity.IdValue, false, delegate(double? area)
                {
                    RibHeatProperties.SetHeatTransferFactorS(rib, area.Value);
                });
                _tbHeatTransferFactorP.ReadValue(RibPerimeterQuantity.IdValue, false,
                    delegate(double? perimeter)
                    {
                        RibHeatProperties.SetHeatTransferFactorP(rib, perimeter.Value);
                    });

                // Index -1 matches no case, so the wall-temperature method stays as it was on each
                // rib.
                switch (_cbWallTCalcType.SelectedIndex)
                {
                    case 0:
                        RibHeatProperties.SetWallTCalculationType(rib, RibWallTCalculationTypes.FromRibNodes);
                        break;
                    case 1:
                        RibHeatProperties.SetWallTCalculationType(rib, RibWallTCalculationTypes.FromRockHeatModel);
                        break;
                }

                if (_cbHeatModelIsDynamic.IsChecked != null)
                    RibHeatProperties.SetWallHeatModelIsDynamic(rib, _cbHeatModelIsDynamic.IsChecked == true);
                if (_cbWallHeatIsSaved.IsChecked != null)
                    RibHeatProperties.SetWallHeatIsSaved(rib, _cbWallHeatIsSaved.IsChecked == true);

                // A model is written only when one is selected; with mixed ids nothing was
                // preselected, so ids change only if the user picks a model.
                if (SelectedHeatModel != null)
                {
                    RibHeatProperties.SetWallHeatModelId(rib, SelectedHeatModel.Id);
                }
                if (_cbWallHeatDistribution.SelectedIndex >= 0)
                {
                    // The cast relies on the items built by DisplayHeatDistribution, whose Tag is
                    // the distribution.
                    var selectedHeatDistribution = (RockHeatDistribution)((ComboBoxItem)_cbWallHeatDistribution.SelectedItem).Tag;
                    RibHeatProperties.SetWallHeatDistributionId(rib, selectedHeatDistribution.Id);
                }
            }
            // Changes go straight onto the ribs, and no scene command is returned.
            return null;
        }

        #endregion

        public bool PanelIsVisible { get; set; }
        public bool IsResizable { get{ return false; } }

        /// <summary>
        /// Both groups are hidden first, then at most one is shown; index -1 leaves both hidden.
        /// </summary>
        private void CbCalcTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            gProjectProps.Visibility = Visibility.Collapsed;
            gSurveyProps.Visibility = Visibility.Collapsed;

            switch (_cbCalcType.SelectedIndex)
            {
                case 0:
                    gProjectProps.Visibility = Visibility.Visible;
                    break;
                case 1:
                    gSurveyProps.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// Only index 1 (FromRockHeatModel) shows the heat-model group; FromRibNodes and a mixed
        /// state both hide it.
        /// </summary>
        private void CbWallTCalcTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _gWallHeatModel.Visibility = Visibility.Collapsed;

            switch (_cbWallTCalcType.SelectedIndex)
            {
                case 1:
                    _gWallHeatModel.Visibility = Visibility.Visible;
                    break;
            }
        }

        private void BtViewHeatDistributionClick(object sender, RoutedEventArgs e)
        {
            // With no selection nothing opens.
            if (_cbWallHeatDistribution.SelectedItem == null) return;
            RockHeatDistributionVM.OpenViewForm((RockHeatDistribution)((ComboBoxItem)_cbWallHeatDistribution.SelectedItem).Tag);
        }

        private void CbHeatModelIsDynamicChecked(object sender, RoutedEventArgs e)
        {
            var visibility = _cbHeatModelIsDynamic.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            _cbWallHeatIsSaved.Visibility = visibility;
            _tWallHeatIsSaved.Visibility = visibility;
        }

        private void CbWallHeatModelChanged(object sender, SelectionChangedEventArgs e)
        {
            // Rebuilds the distributions for the newly chosen model. A distribution is reselected
            // only if its id matches the ribs' common stored id.
            DisplayHeatDistribution();
        }
    }
}
