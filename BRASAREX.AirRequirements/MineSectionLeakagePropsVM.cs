/*
 * Backs the leakage panel of one mine section: it chooses between a user-defined leakage
 * coefficient and one calculated by MineSectionCalculation, and it lists the section's seal
 * components as SealVM items. The seal rows read their leakage flows from the shared Calculation,
 * so RecalculateLeaks refreshes it and then tells every row to update. Adding or removing a seal
 * changes the section at once, while the user-defined flag and coefficient are written only by
 * Save.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace BRASAREX.AirRequirements
{
    internal class MineSectionLeakagePropsVM : ViewModelBase
    {
        /// <summary>
        /// Stored as a multiplier k, not as the percentage the LeakageCoefficient property shows.
        /// </summary>
        private double _leakageCoefficient;
        private bool _leakageIsUserDefined;

        /// <summary>
        /// Shared with the SealVM rows, which read per-seal leakage values from it.
        /// </summary>
        public MineSectionCalculation Calculation { get; private set; } = new MineSectionCalculation();

        private RelayCommand _addSealCommand;
        public ICommand AddSealCommand
        {
            get
            {
                return _addSealCommand ?? (_addSealCommand = new RelayCommand(args =>
                {
                    AddSeal();
                }));
            }
        }

        /// <summary>
        /// Loads the stored values first, because RecalculateLeaks uses LeakageIsUserDefined; the
        /// seal list is filled after the first calculation.
        /// </summary>
        public MineSectionLeakagePropsVM(MineSection section, Window ownerWindow)
        {
            if (section == null)
                throw new ArgumentNullException("section");
            if (ownerWindow == null)
                throw new ArgumentNullException("ownerWindow");

            Section = section;
            OwnerWindow = ownerWindow;
            _leakageCoefficient = MineSectionProps.UserDefinedLeakage(Section);
            _leakageIsUserDefined = MineSectionProps.LeakageIsUserDefined(Section);
            RecalculateLeaks();
            PopulateSeals();
        }

        private readonly SmartCollection<SealVM> _seals = new SmartCollection<SealVM>();
        public ReadOnlyObservableCollection<SealVM> Seals
        {
            get { return new ReadOnlyObservableCollection<SealVM>(_seals); }
        }

        /// <summary>
        /// Light gray while the coefficient is user-defined, when the seal rows also leave their
        /// flow column blank.
        /// </summary>
        public Color SealsBackground
        {
            get { return LeakageIsUserDefined ? Color.FromRgb(211, 211, 211) : Colors.White; }
        }

        public MineSection Section { get; private set; }

        public Window OwnerWindow { get; private set; }

        /// <summary>
        /// Shows (1 - 1/k) * 100 rounded, and the setter applies the inverse k = 1 / (1 - v/100).
        /// For example, 20 gives k = 1.25, and 1/1.25 = 0.8 gives 20 back. Negative input is
        /// ignored.
        /// </summary>
        public double LeakageCoefficient
        {
            get
            {
                // Uses the stored value only in user-defined mode; otherwise it uses the
                // calculated coefficient.
                var k = LeakageIsUserDefined ? _leakageCoefficient : Calculation.LeakageCoefficient;
                return Math.Round(-((1 / k) - 1) * 100);
            }
            set
            {
                if (value < 0)
                    return;
                _leakageCoefficient = 1.0 / (1 - value / 100.0);
                RaisePropertyChanged("LeakageCoefficient");
            }
        }

        public bool LeakageIsUserDefined
        {
            get { return _leakageIsUserDefined; }
            // Notifies the properties derived from this flag and then recalculates, so the seal
            // flows and the displayed coefficient follow the new mode.
            set
            {
                _leakageIsUserDefined = value;
                RaisePropertyChanged("LeakageIsUserDefined");
                RaisePropertyChanged("LeakageCoefficientIsReadOnly");
                RaisePropertyChanged("SealsBackground");
                RecalculateLeaks();
            }
        }

        public bool LeakageCoefficientIsReadOnly
        {
            get { return !LeakageIsUserDefined; }
        }

        /// <summary>
        /// Writes this panel's flag into the section only for the length of the calculation and
        /// then restores the stored flag, so the preview does not commit the mode. The restore must
        /// come after Calculate.
        /// </summary>
        internal void RecalculateLeaks()
        {
            var initialValue = MineSectionProps.LeakageIsUserDefined(Section);
            MineSectionProps.SetLeakageIsUserDefined(Section, LeakageIsUserDefined);
            Calculation.Calculate(Section, false);
            MineSectionProps.SetLeakageIsUserDefined(Section, initialValue);
            foreach (var seal in _seals)
            {
                seal.UpdateQ();
            }
            RaisePropertyChanged("LeakageCoefficient");
        }

        /// <summary>
        /// The coefficient is written only in user-defined mode; in calculated mode the stored
        /// coefficient is left as it was.
        /// </summary>
        public void Save()
        {
            MineSectionProps.SetLeakageIsUserDefined(Section, _leakageIsUserDefined);
            if (_leakageIsUserDefined)
                MineSectionProps.SetUserDefinedLeakage(Section, _leakageCoefficient);
        }

        /// <summary>
        /// Keeps only components whose type id is the seal type, sorted by display name.
        /// </summary>
        private void PopulateSeals()
        {
            _seals.Clear();
            var seals = MineSectionProps.Components(Section).Where(c => c.TypeId == Seal.IdValue).OrderBy(c => c.DisplayName).Select(c => new SealVM(c, this));
            _seals.AddRange(seals);
        }

        /// <summary>
        /// The new seal is added to the section at once and placed at the top of the list instead
        /// of in sorted position.
        /// </summary>
        private void AddSeal()
        {
            var seal = new VanillaComponent(Seal.IdValue, Section);
            var calculation = new MineSectionCalculation();
            // A separate calculation is used here, so the shared Calculation is not changed; the
            // seal gets the section's maximum flow only when it is positive.
            var q = calculation.Calculate(Section, false).MaxQ;
            if (q > 0)
                AirComponentProps.SetMineSectionQ(seal, q);
            MineSectionProps.AddVanillaComponent(Section, seal);
            var sealVM = new SealVM(seal, this);
            _seals.Insert(0, sealVM);
        }

        /// <summary>
        /// Asks for confirmation, removes the seal from the section by id, and then recalculates so
        /// the remaining rows show updated flows.
        /// </summary>
        internal void RemoveSeal(SealVM sealVM)
        {
            if (sealVM == null)
                throw new ArgumentNullException("sealVM");
            string format = IoC.LanguageIsEnglish ?
                "Delete the {0} seal?" : "Удалить перемычку {0}?";
            if (IoC.MessageBox.ShowAskMessage(String.Format(format, sealVM.DisplayName)) != MessageBoxResult.Yes)
                return;
            MineSectionProps.RemoveVanillaComponent(Section, sealVM.Seal.Id);
            if (_seals.Contains(sealVM))
                _seals.Remove(sealVM);
            RecalculateLeaks();
        }

    }
}
