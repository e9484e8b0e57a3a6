/*
 * Options page that fills its controls from AirControlSensorsOptions.Default, writes them back on
 * Save, and lets the user test a typed connection string. InitializeForm should run before Save,
 * or Save stores whatever the controls hold. The connection test briefly swaps the shared
 * DataProvider.Default connection string and always restores it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirControlSensors
{
    /// <summary>
    /// Server and other options of application
    /// </summary>
    internal partial class OptionsForm : UserControl, IOptionsForm
    {
        /// <summary>
        /// Fixed identifier returned by Id.
        /// </summary>
        public static readonly Guid IdValue = new Guid("43631c4d-7cd6-434c-afca-6ffb978216fd");

        public Guid Id
        {
            get
            {
                return IdValue;
            }
        }

        public string DisplayName
        {
            get
            {
                return "Мониторинг";
            }
        }

        public double OrderIndex
        {
            get
            {
                return 3.55;
            }
        }

        public FrameworkElement UI
        {
            get
            {
                return this;
            }
        }

        public OptionsForm()
        {
            InitializeComponent();
        }

        public void InitializeForm()
        {
            _tbRefreshInterval.SetSelectedValue(AirControlSensorsOptions.Default.RefreshInterval);
            _tbConnString.Text = AirControlSensorsOptions.Default.DbConnectionString;
        }

        public void Save()
        {
            // The null check must come first, because unboxing a null SelectedValue to double
            // would throw; an invalid or empty entry keeps the stored interval.
            if ((_tbRefreshInterval.SelectedValue != null) && _tbRefreshInterval.SelectedValueIsValid())
            {
                AirControlSensorsOptions.Default.RefreshInterval = (double)_tbRefreshInterval.SelectedValue;
            }

            // Stored as typed, even when empty or never tested.
            AirControlSensorsOptions.Default.DbConnectionString = _tbConnString.Text;
        }

        private void TestConnection(object sender, RoutedEventArgs e)
        {
            var messageBox = IoC.MessageBox;
            
            // Kept so the shared provider can be put back after the probe.
            var defaultConnString = DataProvider.Default.ConnectionString;
            DataProvider.Default.ConnectionString = _tbConnString.Text;
            try
            {
                // The result is discarded and the query only probes the connection. Argument and
                // ODBC errors are shown and end the method, while other exceptions propagate.
                DataProvider.Default.AirControlSensors();
            }
            catch (ArgumentException ex)
            {
                messageBox.ShowError(ex.Message);
                return;
            }
            catch (System.Data.Odbc.OdbcException ex)
            {
                messageBox.ShowError(ex.Message);
                return;
            }
            finally
            {
                // Runs on the error returns and on propagated exceptions too.
                DataProvider.Default.ConnectionString = defaultConnString;
            }

            // Success text follows the interface language flag.
            var message = IoC.LanguageIsEnglish ? "The connection was established successfully." : "Соединение успешно установлено.";
            messageBox.ShowMessage(message);
        }
    }
}
