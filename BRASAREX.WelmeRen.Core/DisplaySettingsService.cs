/*
 * Keeps two lazily created, shared lists of DisplaySettings, one under StoredToFile and one under
 * StoredToOptions. Callers can add, remove and look up entries, and can read or write the whole
 * list as XML. Clear and ReadXml raise SettingsChanged after the contents change; AddSettings and
 * RemoveSettings do not. When the scene reports a newly created scene, the StoredToFile list is
 * emptied.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
	public class DisplaySettingsService: IDisplaySettingsService, IXmlSerializable
	{
		readonly List<DisplaySettings> _settings = new List<DisplaySettings>();

		/// <summary>
		/// The constructor is private, so the two static properties are the only way to get an
		/// instance. Each instance registers its own handler, and every handler clears
		/// StoredToFile. So once both instances exist, a created scene clears that list and raises
		/// SettingsChanged twice.
		/// </summary>
		DisplaySettingsService()
		{
			IoC.Scene.SceneReloaded += (o, e) =>
				{
					if (e.IsCreated)
					{
						StoredToFile.Clear();
					}
				};
		}

		private static DisplaySettingsService _storedToFile;
		private static DisplaySettingsService _storedToOptions;

		public static DisplaySettingsService StoredToFile => _storedToFile ?? (_storedToFile = new DisplaySettingsService());

		public static DisplaySettingsService StoredToOptions => _storedToOptions ?? (_storedToOptions = new DisplaySettingsService());

		public IEnumerable<DisplaySettings> Settings => _settings;

		public event EventHandler SettingsChanged;

		void RaiseSettingsChanged()
		{
			SettingsChanged?.Invoke(this, EventArgs.Empty);
		}

		public void Clear()
		{
			_settings.Clear();
			RaiseSettingsChanged();
		}

		public void AddSettings(DisplaySettings settings)
		{
			if (settings == null)
			{
				throw new ArgumentNullException(nameof(settings));
			}
			// Entries already present, as judged by List.Contains and so by DisplaySettings
			// equality, are not added again.
			if (!_settings.Contains(settings))
			{
				_settings.Add(settings);
			}
		}

		public void RemoveSettings(DisplaySettings settings)
		{
			if (settings == null)
			{
				throw new ArgumentNullException(nameof(settings));
			}
			if (_settings.Contains(settings))
			{
				_settings.Remove(settings);
			}
		}

		public bool ContainsSettings(DisplaySettings settings)
		{
			if (settings == null)
			{
				throw new ArgumentNullException(nameof(settings));
			}
			return _settings.Contains(settings);
		}

		public void ReadXml(XmlReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException(nameof(reader));
			}
			// Old entries are dropped before reading, so afterwards the list reflects only the XML
			// just read.
			_settings.Clear();
			reader.ReadXmlTag(null, () =>
			 {
				 // Each pass reads one settings element, and the loop ends at the first element
				 // whose local name is not settings.
				 while (reader.LocalName == "settings")
				 {
					var settings = new DisplaySettings();
					 settings.ReadXml(reader);
					 _settings.Add(settings);
				 }
			 });
			RaiseSettingsChanged();
		}

		public void WriteXml(XmlWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException(nameof(writer));
			}
			XmlHelper.WriteXmlTag(writer, XmlNode, () =>
			{
				foreach (var settings in _settings)
				{
					settings.WriteXml(writer);
				}
			});
		}

		public const string XmlNode = "settingsList";
		public const string ServiceDataSetting = "DisplaySettingsService";

		/// <summary>
		/// Returning null follows the IXmlSerializable convention of supplying no schema.
		/// </summary>
		public XmlSchema GetSchema()
		{
			return null;
		}
	}
}
