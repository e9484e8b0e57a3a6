/*
 * Holds the editable leakage-coefficient settings of a mine section for the Dalnora
 * air-requirements method and keeps the coefficient consistent with the user's choices. Initialize
 * loads each selection from the stored section properties, picking the list instance with the same
 * runtime type, and sets the coefficient type last. The RaisePropertyChanged override then
 * recomputes CoefficientLakeValue whenever the coefficient type, section type, trunk type or
 * mining-scheme selections change. _lastAerialShootingValue keeps the last aerial-shooting value
 * so switching back to that type restores it, and Save writes the selections and coefficient back
 * to the section.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.AirRequirements.ViewModels;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;
using Microsoft.Research.DynamicDataDisplay;

namespace BRASAREX.AirRequirements
{
    internal sealed class MineSectionStocksPropsDalnoraViewModel : MineSectionGeneralPropsBaseViewModel
    {
        private CoefficientLakeTypeVM _coefficientLakeType;
        public CoefficientLakeTypeVM CoefficientLakeType
        {
            get
            {
                return _coefficientLakeType;
            }
            set
            {
                _coefficientLakeType = value;
                RaisePropertyChanged(nameof(CoefficientLakeType));
            }
        }

        private MethodOfPreparation _selectedMethodOfPreparation;

        public MethodOfPreparation SelectedMethodOfPreparation
        {
            get { return _selectedMethodOfPreparation; }
            set
            {
                _selectedMethodOfPreparation = value;
                RaisePropertyChanged(nameof(SelectedMethodOfPreparation));
            }
        }

        private ProcessingOrder _selectedProcessingOrder;

        public ProcessingOrder SelectedProcessingOrder
        {
            get { return _selectedProcessingOrder; }
            set
            {
                _selectedProcessingOrder = value;
                RaisePropertyChanged(nameof(SelectedProcessingOrder));
            }
        }

        private CoefficientIrregularity _selectedCoefficientIrregularity;

        public CoefficientIrregularity SelectedCoefficientIrregularity
        {
            get { return _selectedCoefficientIrregularity; }
            set
            {
                _selectedCoefficientIrregularity = value;
                RaisePropertyChanged(nameof(SelectedCoefficientIrregularity));
            }
        }

        private TrunkType _selectedTrunkType;

        public TrunkType SelectedTrunkType
        {
            get { return _selectedTrunkType; }
            set
            {
                _selectedTrunkType = value;
                RaisePropertyChanged(nameof(SelectedTrunkType));
            }
        }

        private VentilationCircuit _selectedVentilationCircuit;

        public VentilationCircuit SelectedVentilationCircuit
        {
            get { return _selectedVentilationCircuit; }
            set
            {
                _selectedVentilationCircuit = value;
                RaisePropertyChanged(nameof(SelectedVentilationCircuit));
            }
        }

        /// <summary>
        /// -1 means no aerial-shooting value is tracked yet, and until Initialize replaces it,
        /// values are neither recorded nor restored. After Initialize it holds the loaded aerial
        /// value, or 1 when another type was loaded.
        /// </summary>
        private double _lastAerialShootingValue = -1;

        /// <summary>
        /// Each instance owns these option lists, and Initialize selects items from them by runtime
        /// type so the selected properties refer to these exact instances.
        /// </summary>
        public ObservableCollection<MethodOfPreparation> MethodOfPreparations { get; } =
            new ObservableCollection<MethodOfPreparation>
            {
                new FieldMethodOfPreparation(),
                new StratumMethodOfPreparation()
            };

        public ObservableCollection<ProcessingOrder> ProcessingOrders { get; } =
            new ObservableCollection<ProcessingOrder>
            {
                new StraightProcessingOrder(),
                new ReverseProcessingOrder()
            };

        public ObservableCollection<CoefficientIrregularity> CoefficientIrregularityTypes { get; } =
            new ObservableCollection<CoefficientIrregularity>
            {
                new WithoutAutomaticControlCoefficientIrregularity(),
                new AutomaticControlCoefficientIrregularity(),
                new AutomaticControlAndAirDistributionCoefficientIrregularity()
            };

        public ObservableCollection<TrunkType> TrunkTypes { get; } =
            new ObservableCollection<TrunkType>
            {
                new CageUsedForLiftingTrunkType(),
                new CageNotUsedForLiftingTrunkType(),
                new SkipoСageTrunkType(),
                new SkipWithoutCageLiftTrunkType()
            };

        public ObservableCollection<VentilationCircuit> VentilationCircuits { get; } =
            new ObservableCollection<VentilationCircuit>
            {
                new CentralVentilationCircuit(),
                new FlankVentilationCircuit()
            };
        
        public ObservableCollection<CoefficientLakeTypeVM> CoefficientLakeTypeList { get; } =
            new ObservableCollection<CoefficientLakeTypeVM>
            {
                new CoefficientLakeTypeVM(CoefficientLakeTypes.OnProjectData),
                new CoefficientLakeTypeVM(CoefficientLakeTypes.AerialShooting),
                new CoefficientLakeTypeVM(CoefficientLakeTypes.OnModel)
            };

        public ObservableCollection<MineSectionTypeVM> SectionTypes { get; } = new ObservableCollection<MineSectionTypeVM>();

        public MineSectionStocksPropsDalnoraViewModel(MineSection section, Window ownerWindow) : base(section, ownerWindow)
        {
        }

        /// <summary>
        /// A MinQIsUserDefinedChanged message only updates the flag and stops here. A
        /// MineSectionTypeChanged message updates MineSectionType, which feeds the coefficient
        /// logic below if its setter raises through this override.
        /// </summary>
        protected override void Action(Message message)
        {
            base.Action(message);
            if (message is UI.Properties.MineSection.General.ViewModels.Messages.MinQIsUserDefinedChangedMessage minQIsUserDefinedChangedMessage)
            {
                MinQIsUserDefined = minQIsUserDefinedChangedMessage.MinQIsUserDefined;
                return;
            }      

            if (message is UI.Properties.MineSection.General.ViewModels.Messages.MineSectionTypeChangedMessage mineSectionTypeChangedMessage)
            {
                MineSectionType = mineSectionTypeChangedMessage.MineSectionType;
            }
        }

        /// <summary>
        /// Every property notification passes through here after the base raise. Some branches
        /// raise again or assign CoefficientLakeValue, so one change can cascade: a section-type
        /// change re-raises CoefficientLakeType, which reruns the recalculation below for the new
        /// type.
        /// </summary>
        protected override void RaisePropertyChanged(string propertyName)
        {
            base.RaisePropertyChanged(propertyName);
            if (propertyName == nameof(MineSectionType))
            {
                RaisePropertyChanged(nameof(CoefficientLakeType));
            }
            // While aerial shooting is the chosen type and tracking has started, each new
            // coefficient value is remembered so it survives switching to another type and back.
            if (propertyName == nameof(CoefficientLakeValue) && CoefficientLakeType != null)
            {
                if (CoefficientLakeType.CoefficientType == CoefficientLakeTypes.AerialShooting && _lastAerialShootingValue != -1)
                {
                    if (CoefficientLakeValue.HasValue)
                        _lastAerialShootingValue = CoefficientLakeValue.Value;
                }
            }

            if (propertyName == nameof(CoefficientLakeType))
            {
                // Restoring happens before the switch below, whose AerialShooting case leaves the
                // value alone, so the remembered number is what remains.
                if (CoefficientLakeType != null && 
                    CoefficientLakeType.CoefficientType == CoefficientLakeTypes.AerialShooting && 
                    _lastAerialShootingValue != -1)
                {
                    CoefficientLakeValue = _lastAerialShootingValue;
                }
                if (propertyName == nameof(MinQIsUserDefined) && !MinQIsUserDefined)
                {
                    RaisePropertyChanged(nameof(CoefficientLakeType));
                }
            }

            // For a main fan unit on project data, the coefficient follows the trunk type. While
            // CoefficientLakeType is still null, as during the first steps of Initialize, the ?.
            // comparison fails and nothing is recomputed.
            if (propertyName == nameof(SelectedTrunkType) &&
                CoefficientLakeType?.CoefficientType == CoefficientLakeTypes.OnProjectData &&
                MineSectionType == (int)MineSectionTypes.MainFanUnit)
            {
                CoefficientLakeValue = SelectedTrunkType.Coefficient;
            }

            // Changes to the mining-scheme selections recompute the coefficient only for block,
            // panel, wing and direction sections on project data, and only once all three
            // selections are set.
            if (propertyName == nameof(SelectedMethodOfPreparation) || propertyName == nameof(SelectedProcessingOrder) || propertyName == nameof(SelectedVentilationCircuit))
            {
                if (CoefficientLakeType?.CoefficientType == CoefficientLakeTypes.OnProjectData)
                {
                    var sectionType = (MineSectionTypes)MineSectionType;
                    if (sectionType == MineSectionTypes.Block || sectionType == MineSectionTypes.Panel ||
                        sectionType == MineSectionTypes.Wing || sectionType == MineSectionTypes.Direction)
                    {
                        if (SelectedVentilationCircuit != null && SelectedMethodOfPreparation != null && SelectedProcessingOrder != null)
                        {
                            CoefficientLakeValue = CalculateCoefficientLakeByCombinations(SelectedVentilationCircuit, SelectedMethodOfPreparation, SelectedProcessingOrder);
                        }
                    }
                }
            }

            // On a type change the value is derived per type. OnProjectData uses the scheme table
            // for block, panel, wing and direction, a fixed 1.05 for a whole mine and the trunk
            // coefficient for a main fan unit, leaving other section types unchanged. OnModel asks
            // the base for the model leakage rate, and an unknown type throws.
            if (propertyName == nameof(CoefficientLakeType) && CoefficientLakeType != null)
            {
                switch (CoefficientLakeType.CoefficientType)
                {
                    case CoefficientLakeTypes.AerialShooting:
                        break;
                    case CoefficientLakeTypes.OnProjectData:
                        switch ((MineSectionTypes)MineSectionType)
                        {
                            case MineSectionTypes.Block:
                            case MineSectionTypes.Panel:
                            case MineSectionTypes.Wing:
                            case MineSectionTypes.Direction:
                                if (SelectedVentilationCircuit != null && SelectedMethodOfPreparation != null && SelectedProcessingOrder != null)
                                {
                                    CoefficientLakeValue = CalculateCoefficientLakeByCombinations(SelectedVentilationCircuit, SelectedMethodOfPreparation, SelectedProcessingOrder);
                                }
                                break;
                            case MineSectionTypes.Mine:
                                CoefficientLakeValue = 1.05;
                                break;
                            case MineSectionTypes.MainFanUnit:
                                CoefficientLakeValue = SelectedTrunkType.Coefficient;
                                break;
                        }
                        break;
                    case CoefficientLakeTypes.OnModel:
                        CoefficientLakeValue = CalculateModalLeakageRate();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Looks up the coefficient from the preparation method and the processing order. Both
        /// ventilation circuits give the same values and only gate the lookup: Stratum with
        /// Straight gives 1.6, and Field with Reverse gives 1.15. Any unlisted circuit, method or
        /// order throws InvalidEnumArgumentException.
        /// </summary>
        private double CalculateCoefficientLakeByCombinations(VentilationCircuit selectedVentilationCircuit, MethodOfPreparation selectedMethodOfPreparation, ProcessingOrder processingOrder)
        {
            if (selectedVentilationCircuit is CentralVentilationCircuit || selectedVentilationCircuit is FlankVentilationCircuit)
            {
                if (selectedMethodOfPreparation is FieldMethodOfPreparation)
                {
                    if (processingOrder is ReverseProcessingOrder)
                        return 1.15;
                    if (processingOrder is StraightProcessingOrder)
                        return 1.25;
                }
                else if (selectedMethodOfPreparation is StratumMethodOfPreparation)
                {
                    if (processingOrder is ReverseProcessingOrder)
                        return 1.2;
                    if (processingOrder is StraightProcessingOrder)
                        return 1.6;
                }
            }

            throw new InvalidEnumArgumentException();
        }

        /// <summary>
        /// The order matters. On a fresh instance, the selections are set while CoefficientLakeType
        /// is still null, so their notifications skip recalculation. Setting the coefficient type
        /// then triggers one recalculation with every selection in place. Each First call throws if
        /// no list item has the stored value's runtime type.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            InitializeMineSections();
            VentModeVisible = Visibility.Collapsed;
            SelectedCoefficientIrregularity = CoefficientIrregularityTypes.First(c => c.GetType() == MineSectionProps.GetMainFanCoefficientIrregularity(Section).GetType());
            SelectedProcessingOrder = ProcessingOrders.First(p => p.GetType() == MineSectionProps.GetProcessingOrder(Section).GetType());
            SelectedVentilationCircuit = VentilationCircuits.First(c => c.GetType() == MineSectionProps.GetVentilationCircuit(Section).GetType());
            SelectedMethodOfPreparation = MethodOfPreparations.First(m => m.GetType() == MineSectionProps.GetMethodOfPreparation(Section).GetType());
            SelectedTrunkType = TrunkTypes.First(m => m.GetType() == MineSectionProps.GetMainFanTrunkType(Section).GetType());
            
            // With the aerial-shooting type the tracker is still -1 here, so the loaded value is
            // kept rather than overwritten and then captured as the remembered value.
            // CoefficientLakeValue must hold a value, or .Value throws.
            CoefficientLakeType = CoefficientLakeTypeList.First(c => MineSectionProps.GetLeakageType(Section) == c.Id);
            if (CoefficientLakeType.CoefficientType == CoefficientLakeTypes.AerialShooting)
            {
                _lastAerialShootingValue = CoefficientLakeValue.Value;
            }
            else
            {
                _lastAerialShootingValue = 1;
            }
        }

        /// <summary>
        /// Requires a non-null coefficient type and value. The main-fan leakage value comes from
        /// the base field, not from this class's logic.
        /// </summary>
        public override void Save()
        {
            MineSectionProps.SetLeakageValue(Section, CoefficientLakeValue.Value);
            MineSectionProps.SetLeakageMainFanValue(Section, _coefficientLakeMainFanValue);
            MineSectionProps.SetLeakageType(Section, CoefficientLakeType.CoefficientType);
            MineSectionProps.SetProcessingOrder(Section, SelectedProcessingOrder);
            MineSectionProps.SetMethodOfPreparation(Section, SelectedMethodOfPreparation);
            MineSectionProps.SetVentilationCircuit(Section, SelectedVentilationCircuit);
            MineSectionProps.SetMainFanTrunkType(Section, SelectedTrunkType);
            MineSectionProps.SetMainFanCoefficientIrregularity(Section, SelectedCoefficientIrregularity);
        }

        private void InitializeMineSections()
        {
            // These are the section types that the hierarchy rules allow for this section, wrapped
            // for the combo box.
            var sectionTypes = HierarchySitesRuleService.GetSectionTypesByRule(Section, MineSectionType)
                .Select(current => new MineSectionTypeVM((MineSectionTypes)current))
                .ToList();
            // The type combo is read-only only when exactly one type is allowed and it is the
            // current one. Rules returning just Block for a Block section lock it, while Block and
            // Panel leave it editable.
            CbMineSectionTypeIsReadOnly = sectionTypes.Count == 1 && MineSectionType == sectionTypes.FirstOrDefault()?.Id;
            SectionTypes.AddMany(sectionTypes);
        }

        /// <summary>
        /// Supplies the base view model with the coefficient of the selected irregularity option.
        /// </summary>
        protected override double GetCoefficientUnevennessValue()
        {
            return SelectedCoefficientIrregularity.Coefficient;
        }
        
    }
}
