using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	/// <summary>
	/// Изменения установленной версии (показываются один раз после обновления)
	/// </summary>
	internal partial class VersionChangesWindow : Window
	{
		public VersionChangesWindow(ChangeLog changeLog)
		{
			InitializeComponent();
			Title = IoC.Language.Text(ChangeLogWindowText.TitleId);
			DataContext = new ChangeLogItemVM(changeLog);
		}
	}
}
