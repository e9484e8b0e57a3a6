/*
 * Reports the executing assembly's file version as the value of the schema version setting. When
 * loading, it compares the saved version with the running one and, if the saved version is newer,
 * warns through IoC.Notification in the current interface language.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	class SchemaVersionSaveHandler: ISettingsHandler
	{
		public string SettingName { get { return "Schema.SchemaVersion"; } }
		private static string _version { get { return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion; } }

		public string SettingValue()
		{
			return _version;
		}

		public void LoadSetting(string settingValue)
		{
			var v1 = new Version(settingValue);
			var v2 = new Version(_version);

			// Equal or older saved versions pass silently. Version compares components
			// numerically, so a saved 1.10 against a running 1.9 counts as newer and triggers the
			// notice. A string that Version cannot parse throws.
			if (v1.CompareTo(v2) <= 0) return;

			// Without a notification service, a newer saved version is ignored.
			if (IoC.Notification != null)
			{
				IoC.Notification.Notify(IoC.LanguageIsEnglish ? "Opening the schema" : "Открытие схемы из файла",
					IoC.LanguageIsEnglish ? "The scheme was created in a later version of the program. Correct operation in the current version of the program is not guaranteed."
						: "Схема была создана в более поздней версии программы. Корректная работа в текущей версии программы не гарантируется.");
			}
		}
	}
}
