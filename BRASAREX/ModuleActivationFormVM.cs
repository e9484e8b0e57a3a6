/*
 * View model for the module activation form. It first loads the module availability settings, then
 * wraps each registered module info together with its enabled flag. It listens to every wrapper,
 * so switching a module on or off is written straight back to the availability service.
 * CheckKeyCommand sends the entered key to the activation service and shows the reply.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	internal class ModuleActivationFormVM : ViewModelBase
	{
		private string _licenseKey = "";
		private string _serverResponse = "";

		public ModuleActivationFormVM()
		{
			// Loading comes first so that ModuleIsEnabled below reads the stored settings.
			ModuleAvailabilityService.Default.LoadSettings();
			Modules = IoC.Default.GetModules().OfType<IModuleInfo>()
				.Select(m => new ModuleInfoVM(m, ModuleAvailabilityService.Default.ModuleIsEnabled(m.Id))).ToList();
			foreach (var module in Modules)
				module.PropertyChanged += ModulePropertyChanged;
			CheckKeyCommand = new RelayCommand(_ => CheckKey());
		}

		public List<ModuleInfoVM> Modules { get; }

		public ICommand CheckKeyCommand { get; }

		public string LicenseKey
		{
			get { return _licenseKey; }
			set { _licenseKey = value; RaisePropertyChanged(nameof(LicenseKey)); }
		}

		public string ServerResponse
		{
			get { return _serverResponse; }
			private set { _serverResponse = value; RaisePropertyChanged(nameof(ServerResponse)); }
		}

		private void CheckKey()
		{
			// A null reply from RequestActivation is shown as the localized "module was activated"
			// text, so any non-null string shown here is the reply itself.
			ServerResponse = ActivationService.Default.RequestActivation(LicenseKey)
				?? IoC.Language.Text(ModuleActivationFormTextModule.ModuleWasActivatedId);
		}

		private void ModulePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var module = (ModuleInfoVM)sender;
			// Every property change of a wrapper, whatever the property, writes its current
			// IsEnabled value.
			ModuleAvailabilityService.Default.SetModuleAvailability(module.Module.Id, module.IsEnabled);
		}
	}
}
