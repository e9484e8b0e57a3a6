/*
 * Keeps an in-memory list of module Guids marked disabled, which is loaded from and saved to a
 * single ';'-separated settings string, and reports whether the schema editor module is available.
 * The shared instance is created lazily through Default. LoadSettings must run before the list
 * reflects what is stored, and SetModuleAvailability changes only memory until SaveSettings writes
 * it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	internal class ModuleAvailabilityService
	{
		public static readonly Guid SchemeEditorModuleId = new Guid("3616a94e-fd63-401d-ba1f-b5fe623adc24"); //Guid модуля схемы

		#region Обработчик параметра настроек

		private readonly List<Guid> _disabledModuleIds = new List<Guid>();

		public void LoadSettings()
		{
			// Clearing first makes a repeated load replace the list rather than extend it.
			// Duplicate Guids are kept once, and a malformed entry makes Guid.Parse throw out of
			// the loop.
			_disabledModuleIds.Clear();
			var settingValue = ErrorHandler.TryReadSettingsEx(() => Properties.Settings.Default.DisabledModules);
			if (string.IsNullOrEmpty(settingValue))
				return;
			foreach (var tryGuid in settingValue.Split(';'))
			{
				var g = Guid.Parse(tryGuid);
				if (!_disabledModuleIds.Contains(g))
					_disabledModuleIds.Add(g);
			}
		}

		public void SaveSettings()
		{
			//сохранение параметра
			var resultStr = new System.Text.StringBuilder();
			foreach (var g in _disabledModuleIds)
			{
				// The separator goes before every Guid except the first, so two ids give "id1;id2"
				// with no trailing ';'.
				if (resultStr.Length != 0)
					resultStr.Append(';');
				resultStr.Append(g);
			}

			ErrorHandler.TrySaveSettings(
				() =>
					{
						var settings = Properties.Settings.Default;
						settings.DisabledModules = resultStr.ToString();
						settings.Save();
					});
		}
		#endregion

		private static ModuleAvailabilityService _default;
		public static ModuleAvailabilityService Default
		{
			// The instance is created on first access, without locking.
			get { return _default ?? (_default = new ModuleAvailabilityService()); }
		}

		/// <summary>
		/// Работает ли модуль с заданным Guid
		/// </summary>
		public bool ModuleIsEnabled(Guid moduleId)
		{
			return true;
		}

		public bool SchemaEditorIsEnabled()
		{
			// Returns false when no loaded IModuleInfo has SchemeEditorModuleId; otherwise the
			// answer comes from ModuleIsEnabled.
			var isInactive = IoC.Default.GetModules().OfType<IModuleInfo>().Cast<IModuleInfo>().FirstOrDefault(m => m.Id == SchemeEditorModuleId) == null;
			if (isInactive)
				return false;
			return Default.ModuleIsEnabled(SchemeEditorModuleId);
		}

		/// <summary>
		/// Устанавливает работоспособность модуля с заданным Guid
		/// </summary>
		public void SetModuleAvailability(Guid moduleId, bool isEnabled)
		{
			// Enabling removes the id if it is present and disabling adds it if it is absent, so
			// the list never holds duplicates; a call that changes nothing falls through both
			// branches.
			if (isEnabled && _disabledModuleIds.Contains(moduleId))
				_disabledModuleIds.Remove(moduleId);
			else
			{
				if (!isEnabled && !_disabledModuleIds.Contains(moduleId))
					_disabledModuleIds.Add(moduleId);
			}
		}

	}
}
