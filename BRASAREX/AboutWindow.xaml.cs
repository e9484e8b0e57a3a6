/*
 * Fills the about window with the program version, the date of the last installed package, and the
 * loaded modules sorted by display name. Captions come from AboutWindowTextModule, and the version
 * caption is reused as the module version column header.
 */
using System.Linq;
using System.Windows;
using BRASAREX.Properties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	/// <summary>
	/// О программе: версия, последнее обновление, загруженные модули
	/// </summary>
	internal partial class AboutWindow : Window
	{
		public AboutWindow()
		{
			InitializeComponent();
			var text = IoC.Language;
			Title = text.Text(AboutWindowTextModule.TitleId);
			_tVersion.Text = $"{text.Text(AboutWindowTextModule.VersionId)} {ChangeLogService.Default.Version}";
			var installed = ErrorHandler.TryReadSettingsEx(() => Settings.Default.LastInstallPackageDate);
			// A date in year 2000 or earlier, such as DateTime's default of year 1, is shown as
			// "not updated".
			_tUpdated.Text = installed.Year > 2000
				? $"{text.Text(AboutWindowTextModule.UpdatedOnId)} {installed.ToShortDateString()}"
				: text.Text(AboutWindowTextModule.NotUpdatedId);
			_cName.Header = text.Text(AboutWindowTextModule.ComponentNameId);
			_cVersion.Header = text.Text(AboutWindowTextModule.VersionId);
			// Only modules that implement IModuleInfo are listed.
			_lvModules.ItemsSource = IoC.Default.GetModules().OfType<IModuleInfo>().OrderBy(m => m.DisplayName).ToList();
		}
	}
}
