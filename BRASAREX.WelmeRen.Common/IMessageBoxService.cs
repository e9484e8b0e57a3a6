/*
 * Shows messages, warnings and errors, and asks questions returning a WPF MessageBoxResult;
 * allowCancel defaults to false.
 */
using System.Windows;

namespace BRASAREX.WelmeRen.Common
{
    public interface IMessageBoxService
    {
        MessageBoxResult ShowAskMessage(string message, bool allowCancel = false);

        MessageBoxResult ShowAskWarningMessage(string message, bool allowCancel = false);

        void ShowMessage(string message);

        void ShowError(string errorMessage);

        void ShowWarning(string errorMessage);
    }
}
