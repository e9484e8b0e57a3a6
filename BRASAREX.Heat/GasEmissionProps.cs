/*
 * Provides the gas-emission properties section for selected scene ribs whose template is
 * GasEmission or Fire. Initialize takes a snapshot of the applicable selected ribs, sets the
 * parameter-type combo box to the type they share, and binds four numeric text boxes to per-rib
 * getters. Save later walks that same snapshot and writes each text box value and the chosen type
 * back to every rib, so Initialize must run first. Changing the combo box selection switches
 * between two pairs of input fields: intensity with length, or consumption with concentration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;


namespace BRASAREX.Heat
{
    /// <summary>
    /// Interaction logic for GasEmissionProps.xaml
    /// </summary>
    internal partial class GasEmissionProps : IVisualObjectPropertiesSection
    {
        public GasEmissionProps()
        {
            InitializeComponent();
        }

        public Guid Id
        {
            get { return new Guid("34740a6c-8d01-4b88-8684-ba1441f41740"); }
        }

        public double OrderIndex
        {
            get { return 0; }
        }

        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Gas Emission" : "Параметры газовыделения"; }
        }

        public Guid TabId
        {
            get { return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); }
        }

        public string TabDisplayName
        {
            get { return IoC.Language.Text(CommonUITextModule.CommonId); }
        }

        public double TabOrderIndex
        {
            get { return 1; }
        }

        public FrameworkElement UI
        {
            get { return this; }
        }

        /// <summary>
        /// Only ribs qualify: the `as` cast turns null or non-rib objects into null, which gives
        /// false. A rib qualifies only when its template is GasEmission or Fire.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            var ribItem = visualObject as IRibItem;
            if (ribItem == null) return false;

            return ribItem.Template is GasEmission || ribItem.Template is Fire;
        }

        /// <summary>
        /// The scene selection is read again on each enumeration, so the result always matches the
        /// current selection, not a cached one.
        /// </summary>
        private IEnumerable<IRibItem> SelectedRibItems
        {
            get
            {
                return IoC.Scene
                    .SelectedObjects
                    .Where(IsApplicable)
                    .OfType<IRibItem>();
            }
        }


        public void RegisterEventHandlers()
        {
        }

        /// <summary>
        /// Filled only by Initialize and read by Save. If Save runs before any Initialize, the list
        /// is empty and nothing is written.
        /// </summary>
        readonly List<IRibItem> _editedRibItems = new List<IRibItem>();

        public void Initialize(IVisualObject visualObject)
        {
            // The argument is only null-checked. The ribs that get edited come from the scene
            // selection, not from this object.
            if (visualObject == null) throw new ArgumentNullException("visualObject");
            _editedRibItems.Clear();
            _editedRibItems.AddRange(SelectedRibItems);

            // With no applicable ribs, the combo box and text boxes keep whatever they showed
            // before.
            if (!_editedRibItems.Any()) return;

            // When several ribs disagree, this is -1, which leaves the combo box with no
            // selection.
            _cbGasParametersType.SelectedIndex = GetGasParametersTypeForAllEditedItems();

            // Each text box is bound to every edited rib through a getter per rib. The last
            // argument is 0.01 for the three gas values and 0.1 for the length.
            this._tbConsumptionRib.Configure(AirQQuantity.IdValue, _editedRibItems.Cast<IVisualObject>(), source => RibItemHeatProperties.GasConsumptionRib((IRibItem)source), 0.01);
            this._tbConcentration.Configure(GasConcentrationQuantity.IdValue, _editedRibItems.Cast<IVisualObject>(), source => RibItemHeatProperties.GasMeasuredConcentration((IRibItem)source), 0.01);
            this._tbIntensity.Configure(GasEmissionQuantity.IdValue, _editedRibItems.Cast<IVisualObject>(), source => RibItemHeatProperties.GasEmissionIntensity((IRibItem)source), 0.01);
            this._tbLength.Configure(RibLengthQuantity.IdValue, _editedRibItems.Cast<IVisualObject>(), source => RibItemHeatProperties.GasEmissionLength((IRibItem)source), 0.1);
        }

        /// <summary>
        /// Returns the gas parameter type shared by all edited ribs, or -1 if they differ. With
        /// several ribs, a negative stored type leaves the result unset, so a later rib supplies
        /// it. For example, types [-1, 1, 0] give -1, then 1, then return -1 at 0, while [1, 1]
        /// gives 1.
        /// </summary>
        private int GetGasParametersTypeForAllEditedItems()
        {
            int result = -1;
            if (this._editedRibItems.Count == 1)
            {
                result = RibItemHeatProperties.GasParametersType((IRibItem)_editedRibItems.Cast<IVisualObject>().FirstOrDefault());
                // A single rib always shows a type: a negative stored value is shown as the first
                // entry (0).
                if (result >= 0) return result;
                else return 0;
            }
            // если выделено несколько ветвей, то выводим данные, если все ветви одинаковы
            else
            {
                foreach (var visualObject in _editedRibItems.Cast<IVisualObject>())
                {
                    var type = RibItemHeatProperties.GasParametersType((IRibItem)visualObject);
                    if (result < 0)
                    {
                        result = type;
                        continue;
                    }
                    if (type != result) return -1;
                }
            }

            return result;
        }

        /// <summary>
        /// Writes the current text box values into every rib captured at Initialize. Each ReadValue
        /// call passes the parsed value to its callback, which stores it on the rib.
        /// </summary>
        public ISceneCommand Save()
        {
            for (int i = 0; i < _editedRibItems.Count; i++)
            {
                // The element is copied into a per-iteration local, so every callback captures its
                // own rib and not the shared loop variable i.
                var localRibItem = _editedRibItems[i];

                _tbConsumptionRib.ReadValue(AirQQuantity.IdValue, false, (consumption) =>
                {
                    RibItemHeatProperties.SetGasConsumptionRib(localRibItem, consumption.Value);
                });

                _tbConcentration.ReadValue(GasConcentrationQuantity.IdValue, false, (concentration) =>
                {
                    RibItemHeatProperties.SetGasMeasuredConcentration(localRibItem, concentration.Value);
                });

                _tbIntensity.ReadValue(GasEmissionQuantity.IdValue, false, (intensity) =>
                {
                    RibItemHeatProperties.SetGasEmissionIntensity(localRibItem, intensity.Value);
                });

                _tbLength.ReadValue(RibLengthQuantity.IdValue, false, (length) =>
                {
                    RibItemHeatProperties.SetGasEmissionLength(localRibItem, length.Value);
                });

                // -1 means the ribs had mixed types and the user chose none. Each rib then keeps
                // its own stored type.
                if (_cbGasParametersType.SelectedIndex != -1)
                    RibItemHeatProperties.SetGasParametersType(localRibItem, _cbGasParametersType.SelectedIndex);
            }

            // No scene command is returned; the values have already been written directly.
            return null;
        }

        /// <summary>
        /// All eight labels and inputs are hidden first, then one pair is shown. Index 0 shows
        /// intensity and length, index 1 shows consumption and concentration. Any other index,
        /// including -1, leaves all of them hidden.
        /// </summary>
        private void CbGasParametersTypeChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // 1. По инензивности и длинне зоны - Intensity/Length
            _tIntensity.Visibility = Visibility.Collapsed;
            _tbIntensity.Visibility = Visibility.Collapsed;
            _tLength.Visibility = Visibility.Collapsed;
            _tbLength.Visibility = Visibility.Collapsed;

            // 2. По концентрациям - RibConsumption/RibChange           
            _tConsumptionRib.Visibility = Visibility.Collapsed;
            _tbConsumptionRib.Visibility = Visibility.Collapsed;
            _tConcentration.Visibility = Visibility.Collapsed;
            _tbConcentration.Visibility = Visibility.Collapsed;

            switch (_cbGasParametersType.SelectedIndex)
            {
                case 0:
                    _tIntensity.Visibility = Visibility.Visible;
                    _tbIntensity.Visibility = Visibility.Visible;
                    _tLength.Visibility = Visibility.Visible;
                    _tbLength.Visibility = Visibility.Visible;
                    break;
                case 1:
                    _tConsumptionRib.Visibility = Visibility.Visible;
                    _tbConsumptionRib.Visibility = Visibility.Visible;
                    _tConcentration.Visibility = Visibility.Visible;
                    _tbConcentration.Visibility = Visibility.Visible;
                    break;
            }
        }

        public bool PanelIsVisible { get; set; }
        public bool IsResizable => false; // allow user to resize it vertically/horizontally

    }
}
