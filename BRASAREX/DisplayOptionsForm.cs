/*
 * A WPF options page for a single display setting: InitializeForm copies the stored projection
 * flag into the checkbox, and Save writes the checkbox state back to DisplayOptions.Default.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal partial class DisplayOptionsForm : UserControl, IOptionsForm
    {
        public DisplayOptionsForm()
        {
            InitializeComponent();
        }

        #region Form Id, DisplayName and OrderIndex
        public Guid Id => IdValue;
        /// <summary>
        /// Static, so callers can read this identifier without creating the form; Id returns the
        /// same value.
        /// </summary>
        public static readonly Guid IdValue = new Guid("C145E1D7-A556-4CE9-9247-9929CDD1BE74");

        public string DisplayName => IoC.Language.Text(CommonUITextModule.DisplayId);

        public double OrderIndex => 0.1;
        #endregion

        #region IComponent
        public FrameworkElement UI => this;
        #endregion

        public void InitializeForm()
        {
            _cbUseProjectionForDisplay.IsChecked = DisplayOptions.Default.UseProjectionForDisplay;
        }

        public void Save()
        {
            // IsChecked is a nullable bool, so comparing it with true stores false for both
            // unchecked and indeterminate (null).
            DisplayOptions.Default.UseProjectionForDisplay = _cbUseProjectionForDisplay.IsChecked == true;
        }
    }
}
