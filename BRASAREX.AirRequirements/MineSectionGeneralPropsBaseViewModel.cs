using System;
using System.Collections.Generic;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.AirRequirements.ViewModels
{
    /// <summary>
    /// Base of the view models of a mine section's air-requirement pages: the section's type,
    /// user-defined Qmin flag and leakage coefficients as stored in MineSectionProps, and the
    /// messages the pages send one another.
    /// </summary>
    internal abstract class MineSectionGeneralPropsBaseViewModel : ViewModelBase
    {
        /// <summary>
        /// Methods under which leakage, unevenness and safety factor are per-section coefficients,
        /// as MineSectionCalculation applies them.
        /// </summary>
        protected readonly List<Guid> _availableCalculationMethods = new List<Guid>
        {
            TalnahskoeMethod.IdValue,
            OctyabrskoeMethod.IdValue,
            Galravex1Method.IdValue,
            GorozubovskoeMethod.IdValue,
            KalargonskoeMethod.IdValue
        };

        protected double _coefficientUnevennessValue;
        protected double _coefficientLakeMainFanValue;
        private bool _minQIsUserDefined;
        private int _mineSectionType;
        private double? _coefficientLakeValue;
        private Visibility _ventModeVisible;

        /// <summary>
        /// Derived field initializers have run when Initialize is called here.
        /// </summary>
        protected MineSectionGeneralPropsBaseViewModel(MineSection section, Window ownerWindow)
        {
            Section = section ?? throw new ArgumentNullException(nameof(section));
            OwnerWindow = ownerWindow ?? throw new ArgumentNullException(nameof(ownerWindow));
            IoC.MessageMediator.Subscribe(Action, this);
            Initialize();
        }

        public MineSection Section { get; private set; }

        public Window OwnerWindow { get; private set; }

        public bool MinQIsUserDefined
        {
            get { return _minQIsUserDefined; }
            set
            {
                _minQIsUserDefined = value;
                RaisePropertyChanged(nameof(MinQIsUserDefined));
            }
        }

        /// <summary>
        /// The section type as a MineSectionTypes value, -1 while the section has none.
        /// </summary>
        public int MineSectionType
        {
            get { return _mineSectionType; }
            set
            {
                _mineSectionType = value;
                RaisePropertyChanged(nameof(MineSectionType));
            }
        }

        public double? CoefficientLakeValue
        {
            get { return _coefficientLakeValue; }
            set
            {
                _coefficientLakeValue = value;
                RaisePropertyChanged(nameof(CoefficientLakeValue));
            }
        }

        public double CoefficientUnevennessValue
        {
            get { return _coefficientUnevennessValue; }
            set
            {
                _coefficientUnevennessValue = value;
                RaisePropertyChanged(nameof(CoefficientUnevennessValue));
            }
        }

        public Visibility VentModeVisible
        {
            get { return _ventModeVisible; }
            set
            {
                _ventModeVisible = value;
                RaisePropertyChanged(nameof(VentModeVisible));
            }
        }

        public bool CbMineSectionTypeIsReadOnly { get; protected set; }

        /// <summary>
        /// The air the section requires (the calculation's maximum); runs the calculation on each
        /// read.
        /// </summary>
        public double MinQ => MineSectionProps.MinQ(Section);

        /// <summary>
        /// Air of the section's components and child sections before unevenness, leakage, safety
        /// factor and recirculation, in display units.
        /// </summary>
        public double? SimpleAirFlow =>
            IoC.UnitDisplayValue(AirQQuantity.IdValue, new MineSectionCalculation().SimpleSectionConsumption(Section).MaxQ);

        /// <summary>
        /// Reads the stored values into the fields, so no change is raised while loading.
        /// </summary>
        protected virtual void Initialize()
        {
            _minQIsUserDefined = MineSectionProps.MinQIsUserDefined(Section);
            _mineSectionType = MineSectionProps.MineSectionTypeIsEmpty(Section) ? -1 : (int)MineSectionProps.MineSectionType(Section);
            _coefficientLakeValue = MineSectionProps.GetLeakageValue(Section);
            _coefficientLakeMainFanValue = MineSectionProps.GetLeakageMainFanValue(Section);
        }

        public abstract void Save();

        /// <summary>
        /// Messages of the other pages of the section; each page takes those it follows.
        /// </summary>
        protected virtual void Action(Message message)
        {
        }

        protected virtual double GetCoefficientUnevennessValue()
        {
            return _coefficientUnevennessValue;
        }

        /// <summary>
        /// Leakage coefficient from the model's flows: the section's intake over intake less
        /// leaks, as the "K leaks" column of the mine-section panel computes and stores it (1 while
        /// the model gives no leaks).
        /// </summary>
        protected double CalculateModalLeakageRate()
        {
            return new AirflowCalculation.LeakageFactorIndicator().Recalculate(Section);
        }
    }
}
