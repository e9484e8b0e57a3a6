/*
 * Window listing available and installed updates. It sets its localized title and the two section
 * captions, and leaves the lists to ChangeLogWindowVM through the data context.
 */
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	/// <summary>
	/// Журнал изменений: доступные и установленные обновления
	/// </summary>
	internal partial class ChangeLogWindow : Window
	{
		public ChangeLogWindow()
		{
			InitializeComponent();
			Title = IoC.Language.Text(ChangeLogWindowText.TitleId);
			_tAvailable.Text = IoC.Language.Text(ChangeLogWindowText.AvailableUpdatesId);
			_tInstalled.Text = IoC.Language.Text(ChangeLogWindowText.InstalledUpdatesId);
			DataContext = new ChangeLogWindowVM();
		}
	}
}
