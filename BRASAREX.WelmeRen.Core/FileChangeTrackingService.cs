using System;
using System.Linq;
using System.Threading;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using System.Security.Cryptography;
using System.IO;

namespace BRASAREX.WelmeRen.Core
{
	public class FileChangeTrackingService: IFileChangeTrackingService
	{
		Thread _watchThread;
		byte[] _lastHash;
		string _fileName;
		Action _updateAction;

		/// <summary>
		/// Hashes the file now, then polls it on a background thread; if the file cannot be read,
		/// no thread is started.
		/// </summary>
		public void TrackChanges(string fileName, Action updateAction)
		{
			_fileName = fileName;
			_updateAction = updateAction;
			// Only IOException is caught, so an invalid or missing path of another kind throws
			// here.
			_lastHash = ComputeHash();
			if (_lastHash == null)
			{
				return;
			}
			_watchThread = new Thread(CheckFile);
			_watchThread.Start();
		}

		public void StopTracking()
		{
			// The polling thread ends once it is no longer the current watch thread, which also ends
			// one that TrackChanges has since replaced; it may sleep up to one more second first.
			_watchThread = null;
		}

		private byte[] ComputeHash()
		{
			try
			{
				using (var md5 = MD5.Create())
				{
					using (var stream = File.OpenRead(_fileName))
					{
						return md5.ComputeHash(stream);
					}
				}
			}
			catch (IOException)
			{ }
			return null;
		}

		void CheckFile()
		{
			while (_watchThread == Thread.CurrentThread)
			{
				Thread.Sleep(1000);
				var newHash = ComputeHash();
				// A null hash means the file was unreadable, for example while it is being
				// written; the check is retried on the next tick.
				if (newHash != null && !newHash.SequenceEqual(_lastHash))
				{
					_lastHash = newHash;
					// updateAction runs on the UI thread and is skipped if there is no running
					// Application.
					Application.Current?.Dispatcher?.BeginInvoke(_updateAction);
				}
			}
		}

	}
}
