using System;
using System.Globalization;

using BRASAREX.WelmeRen.Common;

using Ninject;

using Color = System.Windows.Media.Color;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	///     Represents the container for shell options.
	/// </summary>
	/// <remarks>
	///     The class allows to set and save options with use of predefined string keys.
	///     Each option then can be accessed as a property of the class.
	/// </remarks>
	public class ShellOptions : IOptions 
	{
		/// <summary>
		///     Returns the instance of shell options. The access point to the singleton.
		/// </summary>
		public static readonly ShellOptions Default = new ShellOptions();

		private bool? _orthoModeIsEnabled;
		private bool? _sharedVerticalsAndHorizontalsModeIsEnabled;
		private bool? _sharedSegmentsModeIsEnabled;
		private bool? _parallelSegmentsModeIsEnabled;
		private bool? _sharedNormalsModeIsEnabled;

		/// <summary>
		///     Prohibits to create options outside the singleton.
		/// </summary>
		private ShellOptions()
		{}

		#region IOptions Members

		/// <summary>
		///     Reads and returns the passed option value.
		/// </summary>
		/// <param name="optionName">Option name.</param>
		/// <returns>Option value.</returns>
		public string LoadOption(string optionName)
		{
			// The options store is resolved from the container on every call, so this wrapper
			// holds no values itself; with no store registered, every option reads as null and the
			// getters fall back to their defaults.
			var options = IoC.Default.TryGet<IOptions>();
			return options == null ? null : options.LoadOption(optionName);
		}

		/// <summary>
		///     Sets the passed option value.
		/// </summary>
		/// <param name="optionName">Option name.</param>
		/// <param name="optionValue">Option value.</param>
		public void SetOption(string optionName, string optionValue)
		{
			// With no options store registered the value is dropped without error, so a later read
			// returns the default rather than what was set.
			var options = IoC.Default.TryGet<IOptions>();
			if (options != null)
				options.SetOption(optionName, optionValue);
		}

		/// <summary>
		///     Saves the options.
		/// </summary>
		public void Save()
		{
			// Persisting is delegated; with no store registered nothing is saved.
			var options = IoC.Default.TryGet<IOptions>();
			options?.Save();
		}

		#endregion

		#region Fields

		/// <summary>
		///     Flag indicating whether to turn edit mode on startup or not.
		/// </summary>
		public bool TurnEditModeOnStartup
		{
			// A missing option defaults to true; a stored value that is not "True" or "False"
			// makes bool.Parse throw, so the store must hold values written by the setter.
			get { return bool.Parse(LoadOption("Shell.TurnEditModeOnStartup") ?? "True"); }
			set { SetOption("Shell.TurnEditModeOnStartup", value.ToString()); }
		}

		/// <summary>
		///     Flag indicating whether to turn sensors on or off on the program strt up.
		/// </summary>
		public bool TurnSensorsActive
		{
			// Missing means false; unlike TurnEditModeOnStartup the default here is off.
			get { return bool.Parse(LoadOption("Shell.TurnSensorsActive") ?? "False"); }
			set { SetOption("Shell.TurnSensorsActive", value.ToString()); }
		}
		/// <summary>
		///     Package type filter.
		/// </summary>
		public int AllowedInstallPackageType
		{
			// Parsed with the current culture, as the setter also writes it; a missing value gives
			// 0.
			get { return int.Parse(LoadOption("Shell.AllowedInstallPackageType") ?? "0"); }
			set { SetOption("Shell.AllowedInstallPackageType", value.ToString()); }
		}

	
		/// <summary>
		///     Флаг, указывающий нужно ли автоматически обновлять компоненты.
		/// </summary>
		public bool AutoUpdate
		{
			// Missing defaults to true, so updates are on until the user turns them off.
			get { return bool.Parse(LoadOption("Shell.AutoUpdate") ?? "True"); }
			set { SetOption("Shell.AutoUpdate", value.ToString()); }
		}

		/// <summary>
		///     Флаг, указывающий нужно ли проверять и загружать пакеты с обновлением установки.
		/// </summary>
		public bool CheckForUpdates
		{
			// Missing defaults to true, as with AutoUpdate.
			get { return bool.Parse(LoadOption("Shell.CheckForUpdates") ?? "True"); }
			set { SetOption("Shell.CheckForUpdates", value.ToString()); }
		}


		#region Not used at the moment

		

		/// <summary>
		///     Flag indicating whether the ortho mode is enabled.
		/// </summary>
		public bool OrthoModeIsEnabled
		{
			// Always reads false and ignores writes, so the backing field and the change event are
			// never used by this property.
			get { return false; }
			set { }
		}

		/// <summary>
		///     Occurs when <see cref="OrthoModeIsEnabled" /> option is changed.
		/// </summary>
		public event EventHandler OrthoModeIsEnabledChanged;

		/// <summary>
		///     Flag indicating whether the shared verticals and horizontals mode is enabled.
		/// </summary>
		public bool VerticalsHorizontalsModeIsEnabled
		{
			get { return false; }
			set { }
		}

		/// <summary>
		///     Occurs when <see cref="VerticalsHorizontalsModeIsEnabled"/> option is changed.
		/// </summary>
		public event EventHandler VerticalsHorizontalsModeIsEnabledChanged;

		/// <summary>
		///     Flag indicating whether the shared segments mode is enabled.
		/// </summary>
		public bool SharedSegmentsModeIsEnabled
		{
			get { return false; }
			set { }
		}

		/// <summary>
		///     Occurs when <see cref="SharedSegmentsModeIsEnabled" /> option is changed.
		/// </summary>
		public event EventHandler SharedSegmentsModeIsEnabledChanged;

		/// <summary>
		///     Flag indicating whether the parallel segments mode is enabled.
		/// </summary>
		public bool ParallelSegmentsModeIsEnabled
		{
			get { return false; }
			set { }
		}

		/// <summary>
		///     Occurs when <see cref="ParallelSegmentsModeIsEnabled"/> option is changed.
		/// </summary>
		public event EventHandler ParallelSegmentsModeIsEnabledChanged;

		/// <summary>
		///     Flag indicating whether the segments with shared normals mode is enabled.
		/// </summary>
		public bool SharedNormalsModeIsEnabled
		{
			get { return false; }
			set { }
		}

		/// <summary>
		///     Occurs when <see cref="SharedNormalsModeIsEnabled" /> option is changed.
		/// </summary>
		public event EventHandler SharedNormalsModeIsEnabledChanged;

		#endregion

		#region Saved shell options

		/// <summary>
		/// Returns null when never saved, unlike ShortcutSettings which falls back to an empty
		/// string.
		/// </summary>
		public string DisplaySettingTemplates
		{
			get { return LoadOption("Shell.DisplaySettingTemplates"); }
			set { SetOption("Shell.DisplaySettingTemplates", value); }
		}

		/// <summary>
		///     Строковое представление текущих настроек работы с горячими на этом ПК.
		/// </summary>
		public string ShortcutSettings
		{
			// Falls back to an empty string so callers can parse without a null check.
			get { return LoadOption("Shell.ShortcutSettings") ?? ""; }
			set { SetOption("Shell.ShortcutSettings", value); }
		}

		private int? _commandLetterMaxTimeDelta;

		/// <summary>
		///     Gets or sets the value of time delta in milliseconds between the first key and second key
		///     of two-key command.
		/// </summary>
		public int CommandLetterMaxTimeDelta
		{
			get
			{
				// A value set in this session wins over the store, so a store that failed to
				// persist does not lose it until restart.
				if (_commandLetterMaxTimeDelta.HasValue) return _commandLetterMaxTimeDelta.Value;
				string value = LoadOption("Shell.CommandLetterMaxTimeDelta");
				if (!string.IsNullOrEmpty(value))
					return int.Parse(value, CultureInfo.InvariantCulture);
				// Default window of 600 ms between the two keys of a command.
				return 600;
			}
			set
			{
				// Negative deltas are ignored without error; zero is accepted.
				if (value < 0) return;
				_commandLetterMaxTimeDelta = value;
				SetOption("Shell.CommandLetterMaxTimeDelta", value.ToString());
			}
		}

		/// <summary>
		///     Gets or sets the id of current UI language.
		/// </summary>
		public Guid? CurrentUILanguageId
		{
			get
			{
				var value = LoadOption("Shell.CurrentUILanguageId");
				if (!string.IsNullOrEmpty(value))
					return Guid.Parse(value);
				return null;
			}
			set
			{
				// Null cannot clear a saved language; it is ignored and the previous id stays
				// stored.
				if (!value.HasValue) return;
				SetOption("Shell.CurrentUILanguageId", value.Value.ToString());
			}
		}

		/// <summary>
		///     Gets or sets the name of current dictionary language.
		/// </summary>
		public string CurrentDictionaryLanguage
		{
			get
			{
				var value = LoadOption("Shell.CurrentDictionaryLanguage");
				if (!string.IsNullOrEmpty(value))
					return value;
				// When nothing is stored, the dictionary language follows the interface language:
				// "en" for English, otherwise "ru".
				return IoC.LanguageIsEnglish ? "en" : "ru";
			}
			set
			{
				// Null is ignored, so the stored language cannot be cleared through this setter;
				// an empty string is stored and then reads as the default.
				if (value == null) return;
				SetOption("Shell.CurrentDictionaryLanguage", value);
			}
		}

		/// <summary>
		///     Gets or sets the flag indicating whether to return software license when shell window is closing.
		/// </summary>
		public bool ReturnLicenseOnClosing
		{
			get
			{
				var value = LoadOption("Shell.ReturnLicenseOnClosing");
				// Missing or empty means true; any stored value other than exactly "True" means
				// false.
				return string.IsNullOrEmpty(value) || value == "True";
			}
			set { SetOption("Shell.ReturnLicenseOnClosing", value ? "True" : "False"); }
		}

		/// <summary>
		///     Gets or sets the color of scene background.
		/// </summary>
		public Color BackgroundColor
		{
			get
			{
				var value = LoadOption("Shell.BackgroundColor");
				if (!string.IsNullOrEmpty(value))
					return ColorExtensions.FromArgb(int.Parse(value, CultureInfo.InvariantCulture));
				// White when nothing is stored.
				return System.Windows.Media.Colors.White;
			}
			set
			{
				SetOption("Shell.BackgroundColor",
					ColorExtensions.ToArgb(value).ToString(CultureInfo.InvariantCulture));
			}
		}

		public string ChangeLogVersion
		{
			get { return LoadOption("Shell.ChangeLogVersion"); }
			set { SetOption("Shell.ChangeLogVersion", value); }
		}

		public bool CreateBackups
		{
			get
			{
				var value = LoadOption("Shell.CreateBackups");
				// Opposite default to ReturnLicenseOnClosing: missing means false, and only
				// exactly "True" turns backups on.
				return !string.IsNullOrEmpty(value) && value == "True";
			}
			set { SetOption("Shell.CreateBackups", value ? "True" : "False"); }
		}

		#endregion

		#endregion

	}
}
