/*
 * Manages the shell's panels: adds and removes them by Id, tracks which one is current, and shows
 * or hides the panel container.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace BRASAREX.WelmeRen.Common
{
    public interface IShellPanelService
    {
        void AddPanel(IShellPanel panel);
        void RemovePanel(Guid panelId);
        IEnumerable<IShellPanel> Panels { get; }
        void SetCurrentPanel(Guid panelId);
        /// <summary>
        /// Nullable, so the service can report that no panel is current.
        /// </summary>
        Guid? CurrentPanelId { get; }
        void Refresh();
        Visibility PanelContainerVisibility { get; }
        void ShowContainer();
        void HideContainer();
    }
}
