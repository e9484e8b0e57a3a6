using System;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.AirControlSensors
{
    /// <summary>
    /// Interaction logic for MeasurementDateRangeForm.xaml
    /// </summary>
    internal partial class MeasurementDateRangeForm : Window
    {
        public MeasurementDateRangeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Дата начала диапазона измерений
        /// </summary>
        public DateTime? StartDate
        {
            // Null when the picker is empty; nothing checks that start precedes end.
            get { return _dtpStartDate.Value; }
            set { _dtpStartDate.Value = value; }
        }

        /// <summary>
        /// Дата окончания диапазона измерений
        /// </summary>
        public DateTime? EndDate
        {
            get { return _dtpEndDate.Value; }
            set { _dtpEndDate.Value = value; }
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            // Closes the window so ShowDialog returns true; throws if the window was opened with
            // Show.
            DialogResult = true;
        }
    }
}
