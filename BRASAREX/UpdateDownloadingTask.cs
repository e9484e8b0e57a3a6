/*
 * Copies a progress-reporting stream into a temporary file on a background thread and reports the
 * outcome on the WPF dispatcher. Download resets the flags, starts the thread and returns at once;
 * callers either poll IsDownloading or receive the finished flag through the callback. Whether the
 * callback runs depends on the thread still being the one held in _downloadThread.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	internal class UpdateDownloadingTask
	{
		#region Конструктор

		public UpdateDownloadingTask(StreamWithProgress stream)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");

			Stream = stream;
		}

		#endregion

		#region Поток для скачивания

		private Thread _downloadThread;
		public StreamWithProgress Stream { get; private set; }
		public void Download(Action<bool> afterAction)
		{
			DownloadWasFinished = false;
			IsDownloading = true;

			_downloadThread = new Thread(delegate ()
			{
				try
				{
					// The whole stream is buffered in memory before anything is written.
					// DownloadedFileName is assigned before the write, so after a failed write it
					// can name a temp file while DownloadWasFinished stays false.
					using (var memoryStream = new MemoryStream())
					{
						Stream.CopyTo(memoryStream);
						DownloadedFileName = Path.GetTempFileName();
						File.WriteAllBytes(DownloadedFileName, memoryStream.ToArray());

						DownloadWasFinished = true;
					}
				}
				catch (ArgumentException e)
				{
					// Each listed exception keeps only its message; exception types not listed
					// here are not caught on this thread.
					ErrorMessage = e.Message;
				}
				catch (IOException e)
				{
					ErrorMessage = e.Message;
				}
				catch (System.Security.SecurityException e)
				{
					ErrorMessage = e.Message;
				}
				catch (NotSupportedException e)
				{
					ErrorMessage = e.Message;
				}
				catch (CommunicationException e)
				{
					ErrorMessage = e.Message;
				}

				// A cancelled download (no longer the current download thread) reports nothing.
				if (afterAction != null && _downloadThread == Thread.CurrentThread)
					Application.Current.Dispatcher.BeginInvoke(new Action(() => afterAction(DownloadWasFinished)));

				// Cleared after the callback has been queued, and also on a cancelled run.
				IsDownloading = false;
			});

			// As a background thread, it does not keep the process alive on exit.
			_downloadThread.IsBackground = true;
			_downloadThread.Start();
		}

		public void CancelDownloading()
		{
			// The thread runs out in the background and reports nothing (Thread.Abort throws on this runtime).
			_downloadThread = null;
		}

		#endregion

		#region Свойства

		public bool DownloadWasFinished { get; private set; }
		public bool IsDownloading { get; private set; }

		public string DownloadedFileName { get; private set; }
		public string ErrorMessage { get; private set; }

		#endregion
	}
}
