/*
 * Window for checking module activation keys, with a ModuleActivationFormVM as data context and a
 * localized title and button text. Its size is restored from user settings on creation and written
 * back when the window closes, while the Save handler hands the saving of module info to the
 * shared activation service.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using BRASAREX.WelmeRen.Common;
namespace BRASAREX
{
	internal partial class ModuleActivationForm : Window, IComponentConnector
	{
		public ModuleActivationForm()
		{
			InitializeComponent();
			ViewModel = new ModuleActivationFormVM();
			Title = IoC.Language.Text(ModuleActivationFormTextModule.TitleId);
			_btnCheckKey.Content = IoC.Language.Text(ModuleActivationFormTextModule.CheckKeyId);
			ErrorHandler.TryReadSettings(delegate
			{
				Properties.Settings @default = Properties.Settings.Default;
				base.Width = @default.ModuleActivationFormWidth;
				base.Height = @default.ModuleActivationFormHeight;
			});
		}
		public ModuleActivationFormVM ViewModel
		{
			get
			{
				return base.DataContext as ModuleActivationFormVM;
			}
			set
			{
				base.DataContext = value;
			}
		}
		private void Save(object sender, RoutedEventArgs e)
		{
			ActivationService.Default.SaveModuleInfo();
		}
		private void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ErrorHandler.TrySaveSettings(delegate
			{
				Properties.Settings @default = Properties.Settings.Default;
				// Width and Height are stored on close so the next form starts at the same size.
				@default.ModuleActivationFormWidth = base.Width;
				@default.ModuleActivationFormHeight = base.Height;
				@default.Save();
			});
		}
	}
}
