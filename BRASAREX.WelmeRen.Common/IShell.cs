using System;
using System.Windows;

namespace BRASAREX.WelmeRen.Common
{

    /// <summary>
    /// Application shell.
    /// </summary>
    public interface IShell
    {
        /// <summary>
        /// Returns window that can be used as an owner for WPF dialogs
        /// </summary>
        Window OwnerForDialogs { get; }

        /// <summary>
        /// Panel host for the shell. Its visibility is also exposed through
        /// PanelContainerIsVisible.
        /// </summary>
        IShellPanelService PanelContainer { get; }
        string WindowTitle { get; set; }
        string Version { get; }
        /// <summary>
        /// Source used to open and save schemas.
        /// </summary>
        IDataProvider DataProvider { get; set; }
        /// <summary>
        /// Swaps DataProvider back to the default provider.
        /// </summary>
        void SetDefaultDataProvider();
        /// <summary>
        /// Suspend and resume are meant to be used as a pair around work that must not be
        /// auto-saved midway.
        /// </summary>
        void SuspendAutoSaving();
        void ResumeAutoSaving();
        void CreateNewSchema();
        /// <summary>
        /// A null dataProvider falls back to the current one. mergeOption asks to merge into the
        /// open schema instead of replacing it.
        /// </summary>
        void OpenSchema(IDataProvider dataProvider = null, bool mergeOption = false);
        void OpenSchemaFromFile(string fileName);
        void OpenSchemaFromFileInNewWindow(string fileName);
        void OpenExternalSchemeFile(string filePath, bool mergeOption = false);
        void SaveSchema();
        /// <summary>
        /// This overload targets a provider, and the next one targets a file name.
        /// </summary>
        void SaveSchemaAs(IDataProvider dataProvider = null);
        void SaveSchemaAs(string fileName); 
        bool PanelContainerIsVisible { get; set; }

        /// <summary>
        /// This event usually raised on some shell event
        /// </summary>
        /// <example>
        /// Shell.Instance.OnShellEvent += (sender, e) =>
        /// {
        ///     if (e.EventId == ShellEventIds.SchemaOpened)
        ///          UpdateNodeCounter();
        /// };
        /// </example>
        event EventHandler<ShellEventArgs> OnShellEvent;
        /// <summary>
        /// Raises OnShellEvent with the given event id, such as ShellEventIds.SchemaOpened.
        /// </summary>
        void RaiseShellEvent(Guid eventId);
    }

    /// <summary>
    /// Represents generic handler of shell activation event.
    /// </summary>
    public interface IShellActivationHandler
    {
        /// <summary>
        /// Designates priority of this activation handler, where lower values designate more higher priority.
        /// </summary>
        double OrderIndex { get; }
        
        /// <summary>
        /// Designate handling actions of this activation handler. This method is called after all services have been initialized.
        /// </summary>
        void Handle();
    }
}
