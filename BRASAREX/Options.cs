/*
 * Keeps named string options in a dictionary that is loaded once from the Options user setting,
 * where they are stored as XML option elements with name and value attributes. SetOption changes
 * only the copy in memory. Save writes the whole dictionary back and persists the settings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BRASAREX.Properties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	/// <summary>
	/// Именованные настройки программы (IOptions), хранятся в пользовательских настройках
	/// </summary>
	internal class Options : IOptions
	{
		private static Options _default;
		public static Options Default
		{
			get { return _default ?? (_default = new Options()); }
		}

		private readonly Dictionary<string, string> _options = new Dictionary<string, string>();

		private Options()
		{
			var stored = ErrorHandler.TryReadSettingsEx(() => Settings.Default.Options);
			// An empty or absent setting leaves the dictionary empty; if a name appears twice in
			// the XML, the later value overwrites the earlier one.
			if (string.IsNullOrEmpty(stored))
				return;
			foreach (var option in XElement.Parse(stored).Elements("option"))
				_options[(string)option.Attribute("name")] = (string)option.Attribute("value");
		}

		public string LoadOption(string optionName)
		{
			return _options.TryGetValue(optionName, out var value) ? value : null;
		}

		public void SetOption(string optionName, string optionValue)
		{
			_options[optionName] = optionValue;
		}

		public void Save()
		{
			// Options whose value is null are left out, so after a save and reload they still read
			// back as null from LoadOption.
			var stored = new XElement("options", _options.Where(o => o.Value != null)
				.Select(o => new XElement("option", new XAttribute("name", o.Key), new XAttribute("value", o.Value))));
			ErrorHandler.TrySaveSettings(() =>
			{
				Settings.Default.Options = stored.ToString(SaveOptions.DisableFormatting);
				Settings.Default.Save();
			});
		}
	}
}
