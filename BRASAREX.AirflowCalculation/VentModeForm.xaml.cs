/*
 * Dialog for entering a ventilation mode's name and color, with an optional combo for picking a
 * parent mode. Callers set and read the name and color through properties, and read
 * ParentVentModeId after a true DialogResult. OK closes with true only when the trimmed name is
 * non-empty, and Escape closes with false.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace BRASAREX.AirflowCalculation {
    
    internal partial class VentModeForm : Window {
        
        /// <summary>
        /// With false, PopulateVentModes is skipped, so the parent controls keep their XAML
        /// visibility and the combo stays unfilled.
        /// </summary>
        public VentModeForm(bool visibilityParentVentMode = true)
        {
            InitializeComponent();
            if (visibilityParentVentMode)
                PopulateVentModes();
            _tbDisplayName.Focus();
        }

        private void PopulateVentModes()
        {
            // Both the label and the combo are made visible here, only when a parent choice is
            // offered.
            _tbVentModes.Visibility = Visibility.Visible;
            _cbVentModes.Visibility = Visibility.Visible;

            // сформировать список режимов, включая системный режим по умолчанию
            var ventModes = new System.Collections.Generic.List<UserVentMode>{
                new UserVentMode(IoC.Scene.DefaultVentMode)
                {
                    // The scene's default mode is wrapped as a user mode with a localized
                    // "default" caption so it can sit first in the list.
                    DisplayName = IoC.Language.Text(VentModeFormText.DefaultVentModeId)
                },
            };

            // получить режимы проветривания из сервиса; пропустить значение по умолчанию; отсортировать по имени
            ventModes.AddRange(VentModeService.Default.VentModes.OfType<UserVentMode>().OrderBy(m => m.DisplayName).ToList());

            // The list is the default entry followed by the service's user modes sorted by name.
            // Preselecting the scene's default mode makes ParentVentModeId readable even if the
            // user never touches the combo.
            _cbVentModes.ItemsSource = ventModes;

            //установить начальное значение
            _cbVentModes.SelectedValue = IoC.Scene.DefaultVentMode;
        }

        public string VentModeDisplayName
        {
            // The name is trimmed, so a whitespace-only entry counts as empty for both the OK
            // button state and BtOkClick.
            get { return _tbDisplayName.Text.Trim(); }
            set { _tbDisplayName.Text = value; }
        }

        public Color VentModeColor
        {
            get { return _cpColor.SelectedColor; }
            set { _cpColor.SelectedColor = value; }
        }

        public Guid ParentVentModeId
        {
            // Parses the text of the selected value, so it needs a filled combo with a selection.
            get { return Guid.Parse(_cbVentModes.SelectedValue.ToString()); }
        }

        private void WindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape) return;
            // Marking the key handled stops further processing; setting DialogResult closes the
            // modal dialog.
            e.Handled = true;
            DialogResult = false;
        }

        private void BtOkClick(object sender, RoutedEventArgs e)
        {
            //если имя не задано, выйти
            if (string.IsNullOrEmpty(VentModeDisplayName))
                return;

            DialogResult = true;
        }

        private void TbDisplayNameChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Keeps OK disabled while the trimmed name is empty; BtOkClick repeats the same check.
            _btOk.IsEnabled = !string.IsNullOrEmpty(VentModeDisplayName);
        }
    }
}
