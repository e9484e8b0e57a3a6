/*
 * Shows modal message boxes for questions, information, warnings and errors. Every public method
 * goes through one private Show. When the shell has a dialog owner window, Show attaches the box
 * to that window and uses its title as the caption; otherwise the box is shown without an owner
 * and with an empty caption. One lazily created instance is shared through Default.
 */
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	/// <summary>
	/// Сообщения пользователю поверх главного окна
	/// </summary>
	internal class MessageBoxService : IMessageBoxService
	{
		private static MessageBoxService _default;
		public static MessageBoxService Default
		{
			get { return _default ?? (_default = new MessageBoxService()); }
		}

		private static MessageBoxResult Show(string message, MessageBoxButton buttons, MessageBoxImage image)
		{
			// A null shell or a null owner both lead to the ownerless branch.
			var owner = IoC.Shell?.OwnerForDialogs;
			return owner != null
				? MessageBox.Show(owner, message, owner.Title, buttons, image)
				: MessageBox.Show(message, "", buttons, image);
		}

		public MessageBoxResult ShowAskMessage(string message, bool allowCancel = false)
		{
			// allowCancel adds a Cancel button, so the caller can get Yes, No or Cancel back.
			return Show(message, allowCancel ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo, MessageBoxImage.Question);
		}

		public MessageBoxResult ShowAskWarningMessage(string message, bool allowCancel = false)
		{
			return Show(message, allowCancel ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo, MessageBoxImage.Warning);
		}

		public void ShowMessage(string message)
		{
			Show(message, MessageBoxButton.OK, MessageBoxImage.Information);
		}

		public void ShowError(string errorMessage)
		{
			Show(errorMessage, MessageBoxButton.OK, MessageBoxImage.Error);
		}

		public void ShowWarning(string errorMessage)
		{
			Show(errorMessage, MessageBoxButton.OK, MessageBoxImage.Warning);
		}
	}
}
