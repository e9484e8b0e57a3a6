/*
 * Wraps a module description for binding, passing its name, group and version straight through and
 * adding an enabled flag that raises change notifications. The flag given at construction is kept
 * separately so that a later comparison can tell whether it was edited.
 */
using System;
using BRASAREX.WelmeRen.Common;
namespace BRASAREX
{
	internal sealed class ModuleInfoVM : ViewModelBase
	{
		private readonly IModuleInfo _module;
		private readonly bool _initialIsEnabled;
		private bool _isEnabled;
		public IModuleInfo Module
		{
			get
			{
				return _module;
			}
		}
		public string DisplayName
		{
			get
			{
				return _module.DisplayName;
			}
		}
		public string GroupName
		{
			get
			{
				return _module.GroupName;
			}
		}
		public string Version
		{
			get
			{
				return _module.Version;
			}
		}
		public bool IsEnabled
		{
			get
			{
				return _isEnabled;
			}
			set
			{
				// Assigning the current value raises no notification.
				if (_isEnabled == value)
				{
					return;
				}
				_isEnabled = value;
				RaisePropertyChanged("IsEnabled");
			}
		}
		/// <summary>
		/// True only when IsEnabled differs from the value given at construction; toggling back and
		/// forth yields false.
		/// </summary>
		public bool HasIsEnabledChanged
		{
			get
			{
				return _isEnabled != _initialIsEnabled;
			}
		}
		public ModuleInfoVM(IModuleInfo module, bool isEnabled = true)
		{
			// Rejecting null here lets every getter read _module without checks.
			if (module == null)
			{
				throw new ArgumentNullException("module");
			}
			_module = module;
			_isEnabled = isEnabled;
			_initialIsEnabled = isEnabled;
		}
	}
}
