/*
 * Backs the air-properties panel of one mine section: it lists the section's incoming and outgoing
 * air connections and edits its recirculation share or recirculation flow. Adding or removing a
 * connection is written to the section at once through MineSectionProps, while the two
 * recirculation values stay in fields until Save writes them back. The connection lists and the
 * recirculation values are read from the section in the constructor. The three visibility
 * properties read the section's vent mode each time they are evaluated, so UpdateFields must be
 * called after that mode changes for a bound view to refresh.
 */
using System;
using BRASAREX.WelmeRen.Common;
using System.Windows;
using System.Windows.Input;
using System.Linq;
using System.Collections.ObjectModel;

namespace BRASAREX.AirRequirements
{
    internal class MineSectionAirPropsVM : ViewModelBase
    {
        /// <summary>
        /// Stored as a fraction, while the bound RecirculationFactor property shows it as a
        /// percentage; held in internal air-flow units, while RecirculationQ converts for display.
        /// </summary>
        private double _recirculationFactor;
        private double _recirculationQ;

        private RelayCommand _addConnectionCommand;
        /// <summary>
        /// Created lazily on first access and then reused, so every binding gets the same command
        /// instance.
        /// </summary>
        public ICommand AddConnectionCommand
        {
            get
            {
                return _addConnectionCommand ?? (_addConnectionCommand = new RelayCommand(args =>
                {
                    AddConnection();
                }));
            }
        }

        /// <summary>
        /// Set to the most recently constructed instance at the end of the constructor.
        /// </summary>
        public static MineSectionAirPropsVM Default { get; private set; }
        /// <summary>
        /// Both lists are refilled only by PopulateConnections; the public properties wrap them
        /// read-only so the view cannot change them directly.
        /// </summary>
        private readonly SmartCollection<AirConnectionVM> _inConnections = new SmartCollection<AirConnectionVM>();
        private readonly SmartCollection<AirConnectionVM> _outConnections = new SmartCollection<AirConnectionVM>();
        /// <summary>
        /// Both arguments are required: the section supplies all stored values, and the window
        /// becomes the owner of the new-connection dialog.
        /// </summary>
        public MineSectionAirPropsVM(MineSection section, Window ownerWindow)
        {
            if (section == null)
                throw new ArgumentNullException("section");
            if (ownerWindow == null)
                throw new ArgumentNullException("ownerWindow");

            Section = section;
            OwnerWindow = ownerWindow;
            _recirculationFactor = MineSectionProps.Recirculation(Section);
            _recirculationQ = MineSectionProps.RecirculationQ(Section);
            PopulateConnections();
            Default = this;
        }

        /// <summary>
        /// Each access returns a new read-only wrapper over the same backing list, so items added
        /// or removed later still reach the view.
        /// </summary>
        public ReadOnlyObservableCollection<AirConnectionVM> InConnections
        {
            get { return new ReadOnlyObservableCollection<AirConnectionVM>(_inConnections); }
        }

        public ReadOnlyObservableCollection<AirConnectionVM> OutConnections
        {
            get { return new ReadOnlyObservableCollection<AirConnectionVM>(_outConnections); }
        }

        public MineSection Section { get; private set; }

        public Window OwnerWindow { get; private set; }

        /// <summary>
        /// Clears both lists before refilling them, so a repeated call does not duplicate entries;
        /// each list is sorted by display name.
        /// </summary>
        private void PopulateConnections()
        {
            _inConnections.Clear();
            _outConnections.Clear();
            _inConnections.AddRange(MineSectionProps.InAirConnections(Section).Select(c => new AirConnectionVM(c, this)).OrderBy(c => c.DisplayName));
            _outConnections.AddRange(MineSectionProps.OutAirConnections(Section).Select(c => new AirConnectionVM(c, this)).OrderBy(c => c.DisplayName));
        }

        /// <summary>
        /// Opens the source picker as a modal dialog and stores a connection whose source is the
        /// chosen section, which is why the new item goes into the incoming list.
        /// </summary>
        private void AddConnection()
        {
            var form = new NewAirConnectionForm(Section)
            {
                Owner = OwnerWindow
            };
            // Nothing happens when the dialog is cancelled or closed without a selected section.
            if (form.ShowDialog() != true || form.ViewModel?.SelectedSection == null)
                return;
            var connection = new AirConnection
            {
                SourceSectionId = form.ViewModel.SelectedSection.Id
            };
            // Written to the section immediately rather than on Save, so cancelling this panel
            // later does not undo it.
            MineSectionProps.AddAirConnection(Section, connection);
            // Appended at the end, so it is not sorted by name until the lists are rebuilt.
            _inConnections.Add(new AirConnectionVM(connection, this));
        }

        /// <summary>
        /// Asks the user to confirm first and returns without changes unless the answer is Yes.
        /// </summary>
        internal void RemoveConnection(AirConnectionVM connectionVM)
        {
            if (connectionVM == null)
                throw new ArgumentNullException("connectionVM");
            string format = IoC.LanguageIsEnglish ?
                "Delete air connection with the '{0}' mine section?" : "Удалить связь по воздуху с участком '{0}'?";
            if (IoC.MessageBox.ShowAskMessage(String.Format(format, connectionVM.DisplayName)) != MessageBoxResult.Yes)
                return;
            // The connection is identified by its source section id.
            MineSectionProps.RemoveAirConnection(Section, connectionVM.Connection.SourceSectionId);

            // Only the incoming list is checked, and the item is removed only if it is there.
            if (_inConnections.Contains(connectionVM))
                _inConnections.Remove(connectionVM);
        }

        /// <summary>
        /// The getter multiplies the stored fraction by 100; the setter ignores values outside 0 to
        /// 100. For example, entering 25 stores 0.25.
        /// </summary>
        public double RecirculationFactor
        {
            get { return _recirculationFactor * 100; }
            set
            {
                if (value < 0 || value > 100)
                    return;
                _recirculationFactor = value / 100;
                RaisePropertyChanged("RecirculationFactor");
            }
        }

        /// <summary>
        /// Input in display units is converted to internal units before the range check; a negative
        /// result is ignored and the previous value is kept.
        /// </summary>
        public double RecirculationQ
        {
            get { return IoC.UnitDisplayValue(AirQQuantity.IdValue, _recirculationQ).Value; }
            set
            {
                var internalValue = IoC.UnitInternalValue(AirQQuantity.IdValue, value).Value;
                if (internalValue < 0)
                    return;
                _recirculationQ = internalValue;
                RaisePropertyChanged("RecirculationQ");
            }
        }

        public string AirQUnit
        {
            get { return IoC.UnitStr(AirQQuantity.IdValue); }
        }

        public int AirQDigits
        {
            get { return IoC.DigitsAfterComma(AirQQuantity.IdValue); }
        }

        /// <summary>
        /// With no vent mode the factor field is shown; otherwise it is shown only when
        /// recirculation is allowed and its type is Factor.
        /// </summary>
        public Visibility RecirculationFactorVisibility
        {
            get
            {
                var ventMode = MineSectionProps.VentMode(Section);
                if (ventMode == null)
                    return Visibility.Visible;
                if (!ventMode.AllowRecirculation)
                    return Visibility.Collapsed;
                if (ventMode.RecirculationType != RecirculationTypes.Factor)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Unlike the factor field, this stays hidden when there is no vent mode, and appears only
        /// when recirculation is allowed and its type is Quantity.
        /// </summary>
        public Visibility RecirculationQVisibility
        {
            get
            {
                var ventMode = MineSectionProps.VentMode(Section);
                if (ventMode == null)
                    return Visibility.Collapsed;
                if (!ventMode.AllowRecirculation)
                    return Visibility.Collapsed;
                if (ventMode.RecirculationType != RecirculationTypes.Quantity)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Hidden only when a vent mode exists and does not allow recirculation; shown in every
        /// other case.
        /// </summary>
        public Visibility RecirculationTextVisibility
        {
            get
            {
                var ventMode = MineSectionProps.VentMode(Section);
                return ventMode != null && !ventMode.AllowRecirculation ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// The visibility getters read the vent mode live, so raising these notifications makes
        /// bound views evaluate them again.
        /// </summary>
        internal void UpdateFields()
        {
            RaisePropertyChanged("RecirculationFactorVisibility");
            RaisePropertyChanged("RecirculationQVisibility");
            RaisePropertyChanged("RecirculationTextVisibility");
        }

        /// <summary>
        /// Writes both recirculation values in their stored form, the factor as a fraction and the
        /// flow in internal units.
        /// </summary>
        internal void Save()
        {
            MineSectionProps.SetRecirculation(Section, _recirculationFactor);
            MineSectionProps.SetRecirculationQ(Section, _recirculationQ);
        }

    }
}
