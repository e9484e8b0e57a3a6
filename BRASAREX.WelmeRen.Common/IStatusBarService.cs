/*
 * Status bar state as bindable properties: a text or UI message, current mode, background colour,
 * progress bar visibility and X and Y as text.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public interface IStatusBarService : INotifyPropertyChanged
    {
        /// <summary>
        /// Paired with RestoreSettings so callers can snapshot and later bring back the status bar
        /// state.
        /// </summary>
        void SaveCurrentSettings();
        void RestoreSettings();
        string Message { get; set; }
        FrameworkElement MessageUI { get; set; }
        string CurrentMode { get; set; }
        Color Background { get; set; }
        bool ProgressBarIsVisible { get; set; }
        string CurrentX { get; set; }
        string CurrentY { get; set; }
    }
}
