/*
 * Code-behind for a dialog that collects options for building an escapeway from a position: the
 * end airway, the escapeway type, whether to delete the previous escapeway, smoke bypass, and the
 * ventilation mode. ShowForm opens it modeless and runs a callback once it closes. The callback
 * reads the public properties and ButtonOkWasClicked. The smoke option and the ventilation mode id
 * are read from settings in the constructor and written back on closing. Picking the end airway
 * hides the form and hands input to a rib-selection algorithm, which shows the form again when it
 * finishes or is cancelled.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using Settings = BRASAREX.EmergencyPlan.Properties.Settings;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BRASAREX.EmergencyPlan
{
    internal partial class AutomaticEscapewaysForm
    {
        /// <summary>
        /// The position the form was opened for; SelectRib refuses airways listed in this position.
        /// </summary>
        public INode CurrentPosition { get; private set; }

        /// <summary>
        /// Stays null until the rib-selection algorithm finishes with a rib; SelectedRibChanged
        /// enables OK only when it is set.
        /// </summary>
        private IRib _selectedRib;

        public static void ShowForm(INode currentPosition, Action<AutomaticEscapewaysForm> afterAction = null)
        {
            _ = currentPosition ?? throw new ArgumentNullException(nameof(currentPosition));

            var form = new AutomaticEscapewaysForm(currentPosition)
            {
                Owner = IoC.Shell.OwnerForDialogs,
                ButtonOkWasClicked = false
            };

            // Runs on every close (OK, Cancel, Escape or the window frame), so the callback must
            // check ButtonOkWasClicked.
            form.Closed += (o, e) => afterAction?.Invoke(form);
            // Show returns at once; results arrive only through afterAction.
            form.Show();
        }

        AutomaticEscapewaysForm(INode currentPosition)
        {
            CurrentPosition = currentPosition;

            InitializeComponent();

            ErrorHandler.TryReadSettings(
                () =>
                {
                    var settings = Settings.Default;
                    _cbBypassRibsWithSmoke.IsChecked = settings.EscapeWaysFormUseSmoke;
                });

            // Called directly so that the enabled state of the mode list matches the restored
            // checkbox value.
            CbBypassRibsWithSmokeChecked(this, null);

            PopulateVentModes();
        }

        void PopulateVentModes()
        {
            // A mode whose Id equals this saved value is selected again; if none matches, the
            // first mode is taken.
            var oldSelectedVentModeId = ErrorHandler.TryReadSettingsEx(
                () => Settings.Default.EscapeWaysFormVentModeId);

            _cbVentModes.Items.Clear();

            VentModeService.Default.VentModes.ToList().ForEach(
                m =>
                {
                    var item = new ComboBoxItem
                    {
                        Content = m.DisplayName,
                        Tag = m
                    };

                    _cbVentModes.Items.Add(item);
                    if (m.Id == oldSelectedVentModeId)
                    {
                        _cbVentModes.SelectedItem = item;
                    }
                });

            if (_cbVentModes.SelectedItem == null &&
                _cbVentModes.Items.Count > 0)
            {
                _cbVentModes.SelectedIndex = 0;
            }
        }

        public bool DeletePreviousEscapeRibs
        {
            get { return _cbDeletePreviousEscapeRibs.IsChecked == true; }
        }

        public bool BypassNotPassableRibs
        {
            // Returns false in every case, so closing always stores false for this setting.
            get { return false; }
        }

        public bool BypassRibsWithSmoke
        {
            get { return _cbBypassRibsWithSmoke.IsChecked == true; }
        }

        public VentMode SelectedVentMode
        {
            get
            {
                if (_cbVentModes.SelectedItem == null)
                {
                    return null;
                }

                // Tag holds the VentMode placed there by PopulateVentModes.
                return (_cbVentModes.SelectedItem as ComboBoxItem).Tag as VentMode;
            }
        }

        public bool SelectEmergencyEscape
        {
            get
            {
                if (_cbEscapeRibType.SelectedItem == null)
                {
                    return false;
                }

                // Escape-type items carry a string Tag; only the tag "EmergencyEscape" gives true.
                var tag = (string)((ComboBoxItem)_cbEscapeRibType.SelectedItem).Tag;

                return tag == "EmergencyEscape";
            }
        }

        public IRib SelectedEndRib
        {
            get
            {
                return _selectedRib;
            }
        }

        void WindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled stops it from reaching other handlers; the form then
                // closes as with Cancel.
                e.Handled = true;

                ButtonOkWasClicked = false;
                Close();
            }
        }

        void SelectedRibChanged()
        {
            _btOk.IsEnabled = _selectedRib != null;
            _rbSelectedShaft.SelectedRib = _selectedRib;
        }

        /// <summary>
        /// Set true only by Ok; Cancel and Escape reset it to false before closing.
        /// </summary>
        public bool      ButtonOkWasClicked { get; set; }

        void Ok(object sender, RoutedEventArgs e)
        {
            ButtonOkWasClicked = true;

            Close();
        }

        void Cancel(object sender, RoutedEventArgs e)
        {
            ButtonOkWasClicked = false;

            Close();
        }

        void SelectRib(object sender, RoutedEventArgs e)
        {
            // Hidden rather than closed, so the form and its choices remain while the user picks
            // an airway in the scene.
            Hide();

            var selectAlgorithm = new SelectRibAlgorithm
            {
                RibSelector = rib =>
                {
                    // Airways the current position already lists cannot be chosen as the end
                    // point.
                    if (PositionProperties.Ribs(CurrentPosition).Any(l => l.RibId == rib.Id))
                    {
                        return false;
                    }

                    return true;
                }
            };
            IoC.Algorithm.Current = selectAlgorithm;
            
            // Shows the form again on both finish and cancel. The selection changes only when the
            // algorithm finished with a rib, so a cancel keeps any earlier choice.
            selectAlgorithm.FinishedOrCancelled += (o, args) =>
                                               {
                                                   Show();
                                                   if (selectAlgorithm.IsFinished &&
                                                       selectAlgorithm.SelectedRib != null)
                                                   {
                                                       _selectedRib = selectAlgorithm.SelectedRib;
                                                       SelectedRibChanged();
                                                   }
                                               };
        }

        void CbBypassRibsWithSmokeChecked(object sender, RoutedEventArgs e)
        {
            // The ventilation mode is used only for smoke bypass, so the list is enabled only
            // while that box is checked.
            _cbVentModes.IsEnabled 
                = _cbBypassRibsWithSmoke.IsChecked == true;
        }

        void WindowClosing(object sender, CancelEventArgs e)
        {
            ErrorHandler.TrySaveSettings(
                () =>
                {
                    var settings = Settings.Default;
                    settings.EscapeWaysFormUseSmoke = BypassRibsWithSmoke;
                    settings.EscapeWaysFormUseNotPassableRibs = BypassNotPassableRibs;
                    // Stores Guid.Empty when no mode is selected.
                    settings.EscapeWaysFormVentModeId =
                        SelectedVentMode != null 
                        ? SelectedVentMode.Id 
                        : Guid.Empty;
                    settings.Save();
                });
        }
    }
}
