/*
 * Exposes the five drawing-mode flags of ShellOptions.Default, plus an open flag for their panel,
 * as bindable properties. Each flag property reads and writes ShellOptions directly and keeps no
 * copy. The change events wired in the constructor refresh bindings when the options change
 * elsewhere. Setting a flag may also close the panel while an ActionAlgorithm is current.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class ViewModePanelVM : ViewModelBase
    {
        private static ViewModePanelVM _default;
        /// <summary>
        /// Created on first access and then reused, so every panel binds the same instance and the
        /// constructor's subscriptions are made once.
        /// </summary>
        public static ViewModePanelVM Default { get { return _default ?? (_default = new ViewModePanelVM()); } }

        private bool _panelIsOpen;

        /// <summary>
        /// Each ShellOptions change event re-raises PropertyChanged under the matching property
        /// name here, so bound toggles follow changes made outside this view model.
        /// </summary>
        private ViewModePanelVM()
        {
            ShellOptions.Default.OrthoModeIsEnabledChanged   += (o, e) => RaisePropertyChanged("OrthoModeIsEnabled");
            ShellOptions.Default.VerticalsHorizontalsModeIsEnabledChanged   += (o, e) => RaisePropertyChanged("VerticalsHorizontalsModeIsEnabled");
            ShellOptions.Default.SharedSegmentsModeIsEnabledChanged += (o, e) => RaisePropertyChanged("SharedSegmentsModeIsEnabled");
            ShellOptions.Default.ParallelSegmentsModeIsEnabledChanged += (o, e) => RaisePropertyChanged("ParallelSegmentsModeIsEnabled");
            ShellOptions.Default.SharedNormalsModeIsEnabledChanged   += (o, e) => RaisePropertyChanged("SharedNormalsModeIsEnabled");
        }

        public bool PanelIsOpen
        {
            get { return _panelIsOpen; }
            set
            {
                // Skipping equal values avoids raising PropertyChanged when a binding writes back
                // the state it already shows.
                if (_panelIsOpen == value)
                {
                    return;
                }
                _panelIsOpen = value;
                RaisePropertyChanged("PanelIsOpen");
            }
        }

        /// <summary>
        /// Called after each mode change: when an ActionAlgorithm is current the panel closes,
        /// otherwise it stays open for more toggles.
        /// </summary>
        private void ClosePanelIsNecessary()
        {
            if (IoC.Algorithm.Current is ActionAlgorithm)
            {
                PanelIsOpen = false;
            }
        }

        public bool OrthoModeIsEnabled
        {
            get { return ShellOptions.Default.OrthoModeIsEnabled; }

            set
            {
                ShellOptions.Default.OrthoModeIsEnabled = value;
                ClosePanelIsNecessary();
                // Raised here as well, so this property notifies even if ShellOptions raises no
                // event for the assignment; when it does, listeners get two notifications.
                RaisePropertyChanged("OrthoModeIsEnabled");
            }
        }

        public bool VerticalsHorizontalsModeIsEnabled
        {
            get { return ShellOptions.Default.VerticalsHorizontalsModeIsEnabled; }

            set
            {
                ShellOptions.Default.VerticalsHorizontalsModeIsEnabled = value;
                ClosePanelIsNecessary();
                RaisePropertyChanged("VerticalsHorizontalsModeIsEnabled");
            }
        }

        public bool SharedSegmentsModeIsEnabled
        {
            get { return ShellOptions.Default.SharedSegmentsModeIsEnabled; }

            set
            {
                ShellOptions.Default.SharedSegmentsModeIsEnabled = value;
                ClosePanelIsNecessary();
                RaisePropertyChanged("SharedSegmentsModeIsEnabled");
            }
        }

        public bool ParallelSegmentsModeIsEnabled
        {
            get { return ShellOptions.Default.ParallelSegmentsModeIsEnabled; }

            set
            {
                ShellOptions.Default.ParallelSegmentsModeIsEnabled = value;
                ClosePanelIsNecessary();
                RaisePropertyChanged("ParallelSegmentsModeIsEnabled");
            }
        }

        public bool SharedNormalsModeIsEnabled
        {
            get { return ShellOptions.Default.SharedNormalsModeIsEnabled; }

            set
            {
                ShellOptions.Default.SharedNormalsModeIsEnabled = value;
                ClosePanelIsNecessary();
                RaisePropertyChanged("SharedNormalsModeIsEnabled");
            }
        }
    }
}
