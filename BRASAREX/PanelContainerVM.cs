/*
 * Holds the side panels registered with the shell, which of them is current, and whether the
 * container is shown. Panels are keyed by Id: adding a panel replaces any panel with the same Id,
 * and removing the current panel deactivates it first. Switching always hides and deactivates the
 * old panel before showing and activating the new one. Each change raises property notifications
 * for the bindings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Боковая панель главного окна: зарегистрированные панели и текущая из них
    /// </summary>
    internal class PanelContainerVM : ViewModelBase, IShellPanelService
    {
        private readonly List<IShellPanel> _panels = new List<IShellPanel>();
        private IShellPanel _currentPanel;
        private Visibility _panelContainerVisibility = Visibility.Visible;

        /// <summary>
        /// A new sorted copy is built on every read, so bindings get the panels in OrderIndex order
        /// and callers cannot change the internal list.
        /// </summary>
        public IEnumerable<IShellPanel> Panels => _panels.OrderBy(p => p.OrderIndex).ToList();

        public IShellPanel CurrentPanel => _currentPanel;

        public Guid? CurrentPanelId => _currentPanel?.Id;

        public Visibility PanelContainerVisibility => _panelContainerVisibility;

        public void AddPanel(IShellPanel panel)
        {
            if (panel == null)
                throw new ArgumentNullException(nameof(panel));
            // Removing first keeps Ids unique; if the replaced panel was current, it is
            // deactivated and no panel is current afterwards.
            RemovePanel(panel.Id);
            _panels.Add(panel);
            panel.Initialize();
            RaisePropertyChanged(nameof(Panels));
        }

        public void RemovePanel(Guid panelId)
        {
            var panel = _panels.FirstOrDefault(p => p.Id == panelId);
            if (panel == null)
                return;
            if (panel == _currentPanel)
                SetCurrent(null);
            _panels.Remove(panel);
            RaisePropertyChanged(nameof(Panels));
        }

        public void SetCurrentPanel(Guid panelId)
        {
            var panel = _panels.FirstOrDefault(p => p.Id == panelId);
            // Unknown ids and the panel that is already current are ignored, so Activate is never
            // called twice in a row for one panel.
            if (panel != null && panel != _currentPanel)
                SetCurrent(panel);
        }

        public void Refresh()
        {
            RaisePropertyChanged(nameof(Panels));
            RaisePropertyChanged(nameof(CurrentPanel));
        }

        public void ShowContainer()
        {
            _panelContainerVisibility = Visibility.Visible;
            RaisePropertyChanged(nameof(PanelContainerVisibility));
        }

        public void HideContainer()
        {
            _panelContainerVisibility = Visibility.Collapsed;
            RaisePropertyChanged(nameof(PanelContainerVisibility));
        }

        private void SetCurrent(IShellPanel panel)
        {
            if (_currentPanel != null)
            {
                // PanelIsVisible is cleared before Deactivate and set before Activate, so each
                // panel sees its new visibility during those calls.
                _currentPanel.PanelIsVisible = false;
                _currentPanel.Deactivate();
            }
            _currentPanel = panel;
            if (_currentPanel != null)
            {
                _currentPanel.PanelIsVisible = true;
                _currentPanel.Activate();
            }
            RaisePropertyChanged(nameof(CurrentPanel));
        }
    }
}
