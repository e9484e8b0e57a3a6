using System;
using System.Windows;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Окно нормативов передвижения (параметров расчёта времени выхода).
    /// </summary>
    internal partial class RegulationsForm : Window
    {
        private readonly bool _isManualWorkerSpeed;

        public RegulationsForm()
        {
            InitializeComponent();
            _cbOperationType.ItemsSource = Enum.GetValues(typeof(RescuersOperationType));
            _isManualWorkerSpeed = TimeMovementOptions.Default.IsManualWorkerSpeed;
            DataContext = TimeMovementOptions.Default;
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            // The worker speed table is rebuilt for the chosen (manual or default) set.
            if (TimeMovementOptions.Default.IsManualWorkerSpeed != _isManualWorkerSpeed)
                RegulationsService.Default.UpdateWorkerSpeeds();
            TimeMovementOptions.Default.Save();
            DialogResult = true;
        }
    }
}
