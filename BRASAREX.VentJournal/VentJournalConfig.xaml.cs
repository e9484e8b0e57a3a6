/*
 * Dialog for picking a report month. The year box and month list start from static values kept
 * from the previous dialog, ReportMonth turns the selection into that month's first day, and Save
 * confirms.
 */
using System;
using System.Windows;

namespace BRASAREX.VentJournal
{
    internal partial class VentJournalConfig : Window
    {
        public VentJournalConfig()
        {
            InitializeComponent();
            _tbYear.Value = _lastYear;
            // The list is zero-based while months are 1-based, so month 3 selects index 2.
            _cbMonth.SelectedIndex = _lastMonth - 1;
        }

        /// <summary>
        /// Falls back to the current month's first day when the year is empty or no month is
        /// selected.
        /// </summary>
        public DateTime ReportMonth =>
            _tbYear.Value.HasValue && _cbMonth.SelectedIndex >= 0 ? new DateTime(_tbYear.Value.Value, _cbMonth.SelectedIndex + 1, 1) : new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

        void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_tbYear.Value.HasValue)
                _lastYear = _tbYear.Value.Value;
            if (_cbMonth.SelectedIndex >= 0)
                _lastMonth = _cbMonth.SelectedIndex + 1;
        }

        void Save(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private static int _lastYear = DateTime.Now.Year;
        private static int _lastMonth = DateTime.Now.Month;
    }
}
