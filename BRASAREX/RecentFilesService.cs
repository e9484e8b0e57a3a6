/*
 * Maintains a most-recent-first list of up to ten file paths, persisted as one '?'-separated
 * settings string. RegisterRecentFile moves an existing path to the front or inserts a new one
 * there, and saves after every call that gets past the existence check. The private constructor
 * rebuilds the list from settings by registering the stored paths in reverse order, which restores
 * their order and drops files that no longer exist.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	internal class RecentFilesService: IRecentFilesService
	{
		public const int RecentFilesMaxCount = 10;

		private static RecentFilesService _default;

		private readonly SmartCollection<RecentFileVM> _recentFiles = new SmartCollection<RecentFileVM>();

		private RecentFilesService()
		{
			// Set before loading so that stored paths whose files are missing are filtered out
			// while the list is rebuilt.
			CheckForFilesExistance = true;
			LoadRecentFiles();
		}

		public static RecentFilesService Default { get { return _default ?? (_default = new RecentFilesService()); } }

		/// <summary>
		/// Each read wraps the live collection in a new read-only view, so later changes to the
		/// list still show through it.
		/// </summary>
		public ReadOnlyObservableCollection<RecentFileVM> RecentFiles { get { return new ReadOnlyObservableCollection<RecentFileVM>(_recentFiles); } }

		public bool CheckForFilesExistance { get; set; }

		public void RegisterRecentFile(string fileName)
		{
			if (fileName == null) throw new ArgumentNullException("fileName");
			// Paths are matched ignoring case by lower-casing both sides.
			var item = _recentFiles.FirstOrDefault(f => f.FileName.ToLower() == fileName.ToLower());
			if (item == null) //Нет этого в списке
			{
				if (CheckForFilesExistance && !File.Exists(fileName)) return;
				// At the cap of ten, the last (oldest) entry is dropped before the new path is
				// inserted at the front.
				if (_recentFiles.Count == RecentFilesMaxCount) //Вышли за пределы и удаляем последний
					_recentFiles.Remove(_recentFiles.Last());
				_recentFiles.Insert(0, new RecentFileVM(fileName));
			}
			else
			{
				// An existing entry is taken out first; if its file is gone it stays removed and
				// the shorter list is saved.
				_recentFiles.Remove(item); //Удаляем на месте
				if (CheckForFilesExistance && !File.Exists(fileName))//Файл не найден и больше не нужен
				{
					SaveRecentFiles();
					return;
				}
				_recentFiles.Insert(0, item); //Вставляем в начала
			}
			SaveRecentFiles();
		}

		public void UnregisterRecentFile(string fileName)
		{
			if (fileName == null) throw new ArgumentNullException("fileName");
			// Removal changes only memory; the settings string is rewritten at the next
			// SaveRecentFiles.
			var item = _recentFiles.FirstOrDefault(f => f.FileName.ToLower() == fileName.ToLower());
			if (item != null)
			{
				_recentFiles.Remove(item);
			}
		}
		#region Настройки



		internal string SaveRecentFiles()
		{
			//сохранение параметра
			string resultStr = "";
			foreach (var rfvm in _recentFiles)
			{
				// Example: files A then B give "A?B"; the same string is also returned to the
				// caller.
				if (resultStr != "")
					resultStr += "?";
				resultStr += rfvm.FileName;
			}
			ErrorHandler.TrySaveSettings(
				() =>
					{
						var settings = Properties.Settings.Default;
						settings.RecentFiles = resultStr;
						settings.Save();
					});
			return resultStr;
		}

		internal void LoadRecentFiles(string dataStr = null)
		{
			if (dataStr == null)
				dataStr = ErrorHandler.TryReadSettingsEx(() => Properties.Settings.Default?.RecentFiles);
			_recentFiles.Clear();
			if (string.IsNullOrEmpty(dataStr))
				return;
			var strArrayData = dataStr.Split('?');
			// Walking from the last entry back means each RegisterRecentFile call inserts at the
			// front, so "A?B?C" ends up as A, B, C again; every step also calls SaveRecentFiles.
			for (int i = strArrayData.Length - 1; i >= 0; i--)
				RegisterRecentFile(strArrayData[i]);
		}

		#endregion
	}
}
