/*
 * Hosts the sensor picker dialog. It restores its saved size, builds the selector view model for
 * the preselected id, and closes with a true result once that view model raises SensorSelected,
 * exposing the chosen model sensor through SelectedSensor. Escape closes it with false, and
 * closing writes the current size back to settings.
 */
using System;
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirControlSensors;

namespace BRASAREX.AirControlSensors
{
    /// <summary>
    /// Логика взаимодействия для AirControlSensorSelectorForm.xaml
    /// </summary>
    internal partial class AirControlSensorSelectorForm : Window
    {
        #region Constructors

        public AirControlSensorSelectorForm(int? selectedSensorId)
        {
            InitializeComponent();

            ErrorHandler.TryReadSettings(() =>
            {
                var settings = Settings.Default;
                this.Width = settings.AirControlSensorSelectorFormWidth;
                this.Height = settings.AirControlSensorSelectorFormHeight;
            });

            var viewModel = new AirControlSensorSelectorFormVM(selectedSensorId);
            // Setting DialogResult closes a window shown with ShowDialog. SelectedSensor stays
            // null if the view model has no selection, so the caller must check both the result
            // and the sensor.
            viewModel.SensorSelected += (o, e) =>
            {
                if (viewModel.SelectedSensor != null)
                    SelectedSensor = viewModel.SelectedSensor.Sensor;
                this.DialogResult = true;
            };

            this.DataContext = viewModel;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Null until a sensor is chosen, and set only by the SensorSelected handler.
        /// </summary>
        public AirControlSensor SelectedSensor { get; private set; }

        #endregion

        #region Event Handlers

        private void WindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                DialogResult = false;
        }

        private void WindowClosed(object sender, EventArgs e)
        {
            ErrorHandler.TrySaveSettings(() =>
            {
                var settings = Settings.Default;
                settings.AirControlSensorSelectorFormWidth = this.Width;
                settings.AirControlSensorSelectorFormHeight = this.Height;
                settings.Save();
            });
        }

        #endregion
    }
}
