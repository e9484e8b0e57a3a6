/*
 * Holds the main window's status bar state as bindable properties, and each setter raises a change
 * notification through ViewModelBase so bound controls refresh. One shared instance is created the
 * first time Default is read. SaveCurrentSettings takes a snapshot of the message, message
 * element, mode, background and progress flag. RestoreSettings writes that snapshot back through
 * the setters, so a temporary status can be shown and then undone. The cursor coordinates are not
 * part of the snapshot and keep their current values.
 */
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	/// <summary>
	/// Строка состояния главного окна: сообщение, режим, координаты курсора, индикатор процесса
	/// </summary>
	internal class StatusBarService : ViewModelBase, IStatusBarService
	{
		private static StatusBarService _default;
		public static StatusBarService Default
		{
			get { return _default ?? (_default = new StatusBarService()); }
		}

		private string _message;
		private FrameworkElement _messageUI;
		private string _currentMode;
		private Color _background = Colors.Transparent;
		private bool _progressBarIsVisible;
		private string _currentX;
		private string _currentY;
		/// <summary>
		/// Only one snapshot is kept, so a second save overwrites the first and nested save/restore
		/// pairs both return to the latest one.
		/// </summary>
		private (string, FrameworkElement, string, Color, bool) _saved;

		public void SaveCurrentSettings()
		{
			_saved = (Message, MessageUI, CurrentMode, Background, ProgressBarIsVisible);
		}

		/// <summary>
		/// If nothing was saved, this restores the tuple's default: null texts and element, no
		/// progress bar, and default(Color). That colour has all channels zero, unlike the
		/// Colors.Transparent the field starts with.
		/// </summary>
		public void RestoreSettings()
		{
			(Message, MessageUI, CurrentMode, Background, ProgressBarIsVisible) = _saved;
		}

		public string Message { get => _message; set { _message = value; RaisePropertyChanged(nameof(Message)); } }

		public FrameworkElement MessageUI { get => _messageUI; set { _messageUI = value; RaisePropertyChanged(nameof(MessageUI)); } }

		public string CurrentMode { get => _currentMode; set { _currentMode = value; RaisePropertyChanged(nameof(CurrentMode)); } }

		public Color Background { get => _background; set { _background = value; RaisePropertyChanged(nameof(Background)); } }

		public bool ProgressBarIsVisible { get => _progressBarIsVisible; set { _progressBarIsVisible = value; RaisePropertyChanged(nameof(ProgressBarIsVisible)); } }

		public string CurrentX { get => _currentX; set { _currentX = value; RaisePropertyChanged(nameof(CurrentX)); } }

		public string CurrentY { get => _currentY; set { _currentY = value; RaisePropertyChanged(nameof(CurrentY)); } }
	}
}
