/*
 * Keeps per-template user settings, a custom name and an optional disabled flag, in a dictionary
 * keyed by the rib item code, and shares one lazily created instance. The whole map round-trips
 * through DataString as JSON, so callers persist it by reading and writing that string. Lookups
 * never add entries, while the setters create an entry on first use through Settings.
 */
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;
using Newtonsoft.Json;

namespace BRASAREX
{
	/// <summary>
	/// Имена, заданные пользователем шаблонам выработочных объектов, и их отключение
	/// </summary>
	internal class RibItemDisplayNameService : IRibItemDisplayNameService
	{
		private static RibItemDisplayNameService _default;
		public static RibItemDisplayNameService Default
		{
			get { return _default ?? (_default = new RibItemDisplayNameService()); }
		}

		private Dictionary<int, RibItemTemplateSettings> _settings = new Dictionary<int, RibItemTemplateSettings>();

		/// <summary>
		/// Все записи строкой (JSON: код шаблона - имя и отключенность)
		/// </summary>
		public string DataString
		{
			get { return JsonConvert.SerializeObject(_settings); }
			// The JSON text "null" deserializes to null, which is replaced by an empty map, so
			// _settings stays non-null.
			set { _settings = JsonConvert.DeserializeObject<Dictionary<int, RibItemTemplateSettings>>(value) ?? new Dictionary<int, RibItemTemplateSettings>(); }
		}

		private RibItemTemplateSettings Settings(int ribItemCode)
		{
			if (!_settings.TryGetValue(ribItemCode, out var settings))
				_settings[ribItemCode] = settings = new RibItemTemplateSettings();
			return settings;
		}

		public string DisplayName(int ribItemCode)
		{
			return _settings.TryGetValue(ribItemCode, out var settings) ? settings.Name : null;
		}

		public void SetRibItemDisplayName(int ribItemCode, string ribItemDisplayName)
		{
			Settings(ribItemCode).Name = ribItemDisplayName;
		}

		public Dictionary<int, RibItemTemplateSettings> GetRibItemTemplateSettings()
		{
			// The live dictionary is returned, so changes made by the caller go straight into the
			// service's state.
			return _settings;
		}

		public bool IsExistsDisabled(int ribItemCode)
		{
			// IsExistsDisabled is true once the flag has been set at all, even to false. For
			// example, after SetRibItemIsDisabled(5, false) it returns true for 5, while
			// IsDisabled(5) returns false.
			return _settings.TryGetValue(ribItemCode, out var settings) && settings.Disabling.HasValue;
		}

		public bool IsDisabled(int ribItemCode)
		{
			return _settings.TryGetValue(ribItemCode, out var settings) && settings.Disabling == true;
		}

		public void SetRibItemIsDisabled(int ribItemCode, bool isDisabled)
		{
			Settings(ribItemCode).Disabling = isDisabled;
		}

		public void SetRibItemSettings(int ribItemCode, string name, bool isDisabled)
		{
			SetRibItemDisplayName(ribItemCode, name);
			SetRibItemIsDisabled(ribItemCode, isDisabled);
		}

		public void ResetRibItems()
		{
			_settings.Clear();
		}
	}
}
