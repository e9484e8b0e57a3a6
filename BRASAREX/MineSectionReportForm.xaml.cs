/*
 * A report-selection dialog whose DataContext is a view model built from the given mine section.
 * Escape closes it with a false result, and the create handler closes it with a true result.
 */
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    #region MineSectionReportForm

    internal partial class MineSectionReportForm
    {
        #region ViewModel

        /// <summary>
        /// The getter returns null if DataContext holds something other than
        /// MineSectionReportFormVM.
        /// </summary>
        MineSectionReportFormVM ViewModel
        {
            get { return DataContext as MineSectionReportFormVM; }
            set { DataContext = value; }
        }

        #endregion

        #region MineSectionReportForm ()

        public MineSectionReportForm (MineSection section)
        {
            InitializeComponent();

            ViewModel = new MineSectionReportFormVM (section);
        }

        #endregion

        #region Events handlers

        void WindowKeyDown (object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape)
                return;

            e.Handled = true;
            DialogResult = false;
        }

        void CreateReport(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        #endregion
    }

    #endregion
}
