/*
 * Gathers the UI languages and text modules registered in the IoC container, picks the current
 * language, and looks up texts by id in that language. Initialize must run first. Until then Text
 * returns an empty string for every id and IsEnglish is false. PopulateInternalDate builds an
 * index from text id to the module that owns it, and InitializeCurrentLanguage then selects the
 * language that Text passes to that module.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using Ninject.Parameters;

namespace BRASAREX.WelmeRen.Core
{
	public class UILanguageService : IUILanguageService
	{
		private static UILanguageService _default;

		private IUILanguage _currentLanguage = null;
		private string _currentUICulture = null;

		private readonly List<IUILanguage> _languages = new List<IUILanguage>();
		private readonly List<IUITextModule> _textModules = new List<IUITextModule>();
		/// <summary>
		/// When several modules list the same text id, the first module enumerated keeps it.
		/// </summary>
		private Dictionary<Guid, IUITextModule> _textModulesDictionary = new Dictionary<Guid, IUITextModule>();

		private UILanguageService() { }
		
		public static UILanguageService Default => _default ?? (_default = new UILanguageService());

		public IEnumerable<IUILanguage> Languages => _languages;
		public IUILanguage CurrentLanguage => _currentLanguage;

		public bool IsEnglish => _currentLanguage == null ? false : _currentLanguage.Id == EnglishUILanguage.IdValue;

		public IEnumerable<IUITextModule> TextModules => _textModules;

		public string Text(Guid textId)
		{
			if (_currentLanguage == null)
				return "";

			// Returns an empty string when no language is chosen or no module owns the id.
			// Otherwise the owning module supplies the text for the current language id.
			return _textModulesDictionary.ContainsKey(textId) ? _textModulesDictionary[textId].Text(textId, _currentLanguage.Id) : "";
		}  

		public void Initialize(Guid? languageId = null) 
		{
			PopulateInternalDate();
			InitializeCurrentLanguage(languageId);
		}

		public string CurrentUICulture
		{
			get
			{
                // Cached on first read. Later changes to CultureInfo.CurrentUICulture are not seen
                // unless the setter replaces the value.
                if (_currentUICulture == null)
                {
                    _currentUICulture = CultureInfo.CurrentUICulture.Name;
                }
                return _currentUICulture;
            }
			set
			{
                _currentUICulture = value;
            }
		}

		/// <summary>
		/// Основной метод Initialize класса UILanguageService для определения текущего языка при запуске приложения.
		/// </summary>
		/// <param name="languageId">На входе опциональный параметр, Id выбранного языка.</param>
		/// <remarks>Если <paramref name="languageId"/> задан и найден среди доступных языков, применяется он.
		/// Иначе язык ищется по файлу DefaultLanguage.txt (значения Ru, En), затем по текущей культуре интерфейса,
		/// затем берется язык по умолчанию, а при его отсутствии - первый доступный.</remarks> 
		private void InitializeCurrentLanguage(Guid? languageId)
		{
			if (languageId.HasValue && _languages.Any(l => l.Id == languageId))
			{
                // Single throws if two languages share the requested id, so ids must be unique.
                _currentLanguage = _languages.Single(l => l.Id == languageId);
                return;
            }

			var defaultLanguage = GetDefaultLanguageFromInstallFile();
            _currentLanguage = _languages.FirstOrDefault(l => l.EnglishDisplayName.Equals(defaultLanguage));
            if (_currentLanguage != null) return;

            var currentUiCulture = CurrentUICulture;
            _currentLanguage = _languages.FirstOrDefault(l => l.PreferredUICUltures.Contains(currentUiCulture));
            if (_currentLanguage != null) return;

            _currentLanguage = _languages.FirstOrDefault(l => l.IsDefault);
            if (_currentLanguage != null) return;

            // Stays null if no languages are registered.
            _currentLanguage = _languages.FirstOrDefault();
        }

		/// <summary>
		/// Метод, определяющий Default язык по файлу DefaultLanguage.txt в папке приложения.
		/// </summary>
		private string GetDefaultLanguageFromInstallFile()
		{
			var path = IoC.CurrentApplicationDirectory + "\\DefaultLanguage.txt";

			if (File.Exists(path))
			{
				// Example: the line DefaultLanguage=Ru splits on the equals sign, its last part is
				// Ru, and the method returns Russian. Any other value returns an empty string.
				var defaultLanguage = File.ReadAllLines(path).FirstOrDefault(item => item.Contains("DefaultLanguage"));

				if (!string.IsNullOrEmpty(defaultLanguage))
				{
					var language  = defaultLanguage.Split('=').LastOrDefault();

					if (!string.IsNullOrEmpty(language))
					{
						if (language.Equals("Ru"))
						{
							return "Russian";
						}

						if (language.Equals("En"))
                        {
                            return "English";
                        }

						return string.Empty;
					}

					return string.Empty;
				}
			}

			return string.Empty;
		}

		private void PopulateInternalDate()
		{
			// Clearing first lets Initialize run again without duplicating languages or modules.
			_languages.Clear();
			_languages.AddRange(IoC.Default.GetAll<IUILanguage>());

			_textModules.Clear();
			_textModules.AddRange(IoC.Default.GetAll<IUITextModule>());

			foreach (var tml in _textModules)
			{
				List<Guid> guidsList = tml.TextIds.ToList();
				for (int i = 0; i < guidsList.Count; i++)
				{
					Guid guid = guidsList[i];
					if (!_textModulesDictionary.ContainsKey(guid))
					{
						_textModulesDictionary.Add(guid, tml);
					}
				}
			}
		}
	}
}
