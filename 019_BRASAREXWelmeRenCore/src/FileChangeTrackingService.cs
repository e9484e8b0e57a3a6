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
		bool _stopThread;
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
			_stopThread = false;
			_watchThread = new Thread(CheckFile);
			_watchThread.Start();
		}

		public void StopTracking()
		{
			// The flag is not volatile, and the thread may sleep up to one more second before it
			// exits; a thread that TrackChanges has since replaced exits then too.
			_stopThread = true;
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
			while (!_stopThread && _watchThread == Thread.CurrentThread)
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
