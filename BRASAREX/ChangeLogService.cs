/*
 * Loads the change log once from the "update" REST dictionary, sorts the entries newest first and
 * splits them against the running file version into installed and available entries. The private
 * constructor does the loading, so the first read of Default makes the network request and later
 * reads reuse the result. Any failure leaves the dictionaries empty instead of throwing.
 */
using BRASAREX.WelmeRen.Common;
using Newtonsoft.Json.Linq;
using Ninject;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace BRASAREX
{
	public class ChangeLogService
	{
		public static ChangeLogService Default
		{
			get { return _default ?? (_default = new ChangeLogService()); }
		}

		private const string DictionaryKey = "update";
		static ChangeLogService _default;
		Dictionary<string, ChangeLog> _changes = new Dictionary<string, ChangeLog>();
		Dictionary<string, ChangeLog> _installedChanges = new Dictionary<string, ChangeLog>();
		Dictionary<string, ChangeLog> _availableChanges = new Dictionary<string, ChangeLog>();

		ChangeLogService()
		{
			PopulateChangeLog();
		}

		/// <summary>
		/// Предлагаемые обновления, установленные к использованию
		/// </summary>
		public Dictionary<string, ChangeLog> InstalledChanges
		{
			get { return _installedChanges; }
		}

		/// <summary>
		/// Предлагаемые обновления, которые могут быть скачачы и установлены
		/// </summary>
		public Dictionary<string, ChangeLog> AvailableChanges
		{
			get { return _availableChanges; }
		}

		/// <summary>
		/// Текущая версия ПО
		/// </summary>
		public string Version
		{
			get
			{
				return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
			}
		}

		/// <summary>
		/// все обновления
		/// </summary>
		public Dictionary<string, ChangeLog> ChangeLogs
		{
			get { return _changes; }
		}

		void PopulateChangeLog()
		{
			if (_changes.Any())
				return;
			try
			{
				var dictionaryService = IoC.Default.TryGet<IElementDictionaryService>();
				var responseStr = dictionaryService?.RequestDictionaryFromRestApi(DictionaryKey,
					ShellOptions.Default.CurrentDictionaryLanguage);

				// Null covers both a missing dictionary service and an empty or unconfigured
				// response; all three dictionaries then stay empty.
				if (string.IsNullOrEmpty(responseStr))
					return;

				var currentDate = CommonUtils.DateFromVersion(Version);
				var changes = new List<ChangeLog>();

				foreach (KeyValuePair<string, JToken> keyValuePair in JObject.Parse(responseStr))
				{
					var changeLog = keyValuePair.Value.ToObject<ChangeLog>();
					// Version strings are turned into dates so they can be ordered and compared
					// with the running version's date.
					changeLog.Date = CommonUtils.DateFromVersion(changeLog.Version);
					changeLog.DateFormatted = DateFormat(changeLog.Date);

					changes.Add(changeLog);
				}

				// The comparison is reversed (second against first), so the newest date comes
				// first.
				changes.Sort((firstDate, secondDate) => secondDate.Date.CompareTo(firstDate.Date));

				// Entries dated on or before the current version's date count as installed, and
				// later ones as available. A duplicate Version makes ToDictionary throw; the catch
				// absorbs it, and any dictionary not yet assigned stays empty.
				_installedChanges = changes.Where(ch => ch.Date.CompareTo(currentDate) <= 0).ToDictionary(n => n.Version);
				_availableChanges = changes.Where(ch => ch.Date.CompareTo(currentDate) > 0).ToDictionary(n => n.Version);
				_changes = changes.ToDictionary(n => n.Version);
			}
			catch
			{
				// Если не удалось получить ченжлог для обновлений - не беда
			}
		}

		static string DateFormat(DateTime date)
		{
			// The month name comes from the current culture's genitive list, which is indexed from
			// zero, so month 3 uses MonthGenitiveNames[2]; the day has two digits and the year
			// four.
			return string.Format("{0:dd} {1} {2:yyyy}", date, CultureInfo.CurrentCulture.DateTimeFormat.MonthGenitiveNames[date.Month - 1], date);
		}
	}
}
