/*
 * Options page for shell-wide settings: update channel, auto-update, autosave and its interval,
 * the command letter time window, returning the license on close, backups and background colour.
 * InitializeForm copies values from ShellOptions.Default and AutoSavingOptions.Default into the
 * controls and hides both notices; Save writes them back. UpdateVersionChanged, unlike the rest,
 * acts at once: it shows a notice, writes the chosen channel and stops the current installer
 * process before Save is ever called, while UpdateAutoUpdate only shows its notice.
 */
using System;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using Common = BRASAREX.WelmeRen.Common;
using Core = BRASAREX.WelmeRen.Core;

namespace BRASAREX
{
    /// <summary>
    /// Interaction logic for ShellOptionsForm.xaml
    /// </summary>
    internal partial class ShellOptionsForm : UserControl, IOptionsForm
    {
        /// <summary>
        /// Returned through Id as this page's identity.
        /// </summary>
        public static readonly Guid IdValue = new Guid("ef103f9f-d835-4cbc-8909-e8f4b47af462");

        public ShellOptionsForm()
        {
            InitializeComponent();
        }

        #region IOptionsForm

        public Guid Id { get { return IdValue; } }

        public string DisplayName { get { return IoC.Language.Text(Common.CommonUITextModule.CommonId); } }

        public double OrderIndex { get { return 0; } }

        public System.Windows.FrameworkElement UI { get { return this; } }

        public void InitializeForm()
        {
            var options = Common.ShellOptions.Default;

            // Stored package type is 0 stable, 1 beta, 2 alpha; any other stored value leaves all
            // three buttons unchecked.
            _rbStableVersion.IsChecked = options.AllowedInstallPackageType == 0;
            _rbBetaVersion.IsChecked = options.AllowedInstallPackageType == 1;
            _rbAlphaVersion.IsChecked = options.AllowedInstallPackageType == 2;

            _cbAutoSaveIsEnabled.IsChecked = Core.AutoSavingOptions.Default.AutoSaveIsEnabled;
            _cbAutoUpdateIsEnabled.IsChecked = options.AutoUpdate;
            // The interval is held in milliseconds and shown in minutes, so 300000 shows as 5.
            _tbSaveInterval.SetSelectedValue((double)(Core.AutoSavingOptions.Default.SaveInterval / 1000 / 60));
            _tbCommandLetterMaxTimeDelta.SetSelectedValue((double)options.CommandLetterMaxTimeDelta);

            _cbReturnLicense.IsChecked = options.ReturnLicenseOnClosing;
            _cbCreateBackups.IsChecked = options.CreateBackups;

            _cpBackgroundColor.SelectedColor = options.BackgroundColor;

            // Passing false keeps both notices hidden and, through
            // ChangeUpdateInstallerParameters, changes nothing in the installer.
            ShowUpdateNotifier(false);
            ShowAutoUpdateNotifier(false);
        }

        public void Save()
        {
            // CheckForUpdates is set true on every save, whatever the controls show.
            Common.ShellOptions.Default.CheckForUpdates = true;
            Common.ShellOptions.Default.AutoUpdate = _cbAutoUpdateIsEnabled.IsChecked == true;

            // Alpha is checked before beta; with neither checked, stable (0) is stored.
            if (_rbAlphaVersion.IsChecked == true)
            {
                Common.ShellOptions.Default.AllowedInstallPackageType = 2;
            }
            else if (_rbBetaVersion.IsChecked == true)
            {
                Common.ShellOptions.Default.AllowedInstallPackageType = 1;
            }
            else
            {
                Common.ShellOptions.Default.AllowedInstallPackageType = 0;
            }

            Core.AutoSavingOptions.Default.AutoSaveIsEnabled = _cbAutoSaveIsEnabled.IsChecked == true;
            // An empty or invalid entry keeps the previous interval; minutes go back to
            // milliseconds, so 5 becomes 300000.
            if (_tbSaveInterval.SelectedValue != null && _tbSaveInterval.SelectedValueIsValid())
            {
                Core.AutoSavingOptions.Default.SaveInterval = (int)((_tbSaveInterval.SelectedValue * 1000 * 60) ?? 0);
            }
            if (_tbCommandLetterMaxTimeDelta.SelectedValue != null && _tbCommandLetterMaxTimeDelta.SelectedValueIsValid())
            {
                Common.ShellOptions.Default.CommandLetterMaxTimeDelta = (int)_tbCommandLetterMaxTimeDelta.SelectedValue;
            }

            // An indeterminate (null) checkbox leaves the stored flag unchanged; the same holds
            // for backups below.
            if (_cbReturnLicense.IsChecked != null)
            {
                Common.ShellOptions.Default.ReturnLicenseOnClosing = _cbReturnLicense.IsChecked == true;
            }

            if (_cbCreateBackups.IsChecked != null)
            {
                Common.ShellOptions.Default.CreateBackups = _cbCreateBackups.IsChecked == true;
            }

            // Transparent counts as no choice and keeps the stored colour.
            if (_cpBackgroundColor.SelectedColor != System.Windows.Media.Colors.Transparent)
            {
                Common.ShellOptions.Default.BackgroundColor = _cpBackgroundColor.SelectedColor;
            }
        }

        #endregion

        private void ShowUpdateNotifier(bool value)
        {
            // Showing the notice also triggers the immediate installer change; hiding it does
            // nothing else.
            _bUpdateNotifier.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            // Сразу сохраняем новые параметры
            ChangeUpdateInstallerParameters(value);
        }

        private void ShowAutoUpdateNotifier(bool value)
        {
            _bAutoUpdateNotifier.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// With false it returns at once. Otherwise it writes the channel without waiting for Save,
        /// checking stable first, and leaves the stored value if no button is checked; it then
        /// flags a download, sets UseMinLastDate and stops the running installer process.
        /// </summary>
        private void ChangeUpdateInstallerParameters(bool value)
        {
            if (!value)
            {
                return;
            }

            if (_rbStableVersion.IsChecked.GetValueOrDefault())
            {
                Common.ShellOptions.Default.AllowedInstallPackageType = 0;
            }
            else if (_rbBetaVersion.IsChecked.GetValueOrDefault())
            {
                Common.ShellOptions.Default.AllowedInstallPackageType = 1;
            }
            else if (_rbAlphaVersion.IsChecked.GetValueOrDefault())
            {
                Common.ShellOptions.Default.AllowedInstallPackageType = 2;
            }

            Common.IoC.NeedDownloadUpdate = true;
            InstallerService.UseMinLastDate = true;
            InstallerService.StopCurrentInstallerProcess();
        }

        /// <summary>
        /// Opens the shortcut editor through a new command instance with no parameter.
        /// </summary>
        private void BtConfigureShortcuts(object sender, System.Windows.RoutedEventArgs e)
        {
            (new OpenShortcutEditorCommand()).Execute(null);
        }

        private void UpdateVersionChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // Passing true both shows the notice and applies the channel change at once.
            ShowUpdateNotifier(true);
        }

        private void UpdateAutoUpdate(object sender, System.Windows.RoutedEventArgs e)
        {
            ShowAutoUpdateNotifier(true);
        }
    }
}
