/*
 * Drives the verification panel, where a scene reload and the refresh command both lead to
 * Refresh. Refresh does nothing unless the shell's panel container is visible and showing the
 * verification panel. When it proceeds, PopulateResults makes the update text visible and resolves
 * every registered IVerificationRule from the default container.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX
{
    internal class VerificationPanelVM : ViewModelBase
    {
        private RelayCommand _refreshCommand;
        private Visibility _updateTextVisibility = Visibility.Collapsed;

        private SmartCollection<VerificationResultVM> _results = new SmartCollection<VerificationResultVM>();

        public VerificationPanelVM()
        {
            // Each scene reload calls Refresh, which still checks visibility first, so a hidden
            // panel does no work.
            IoC.Scene.SceneReloaded += (o, e) => Refresh();
        }

        public bool PanelIsVisible => IoC.Shell.PanelContainerIsVisible && IoC.Shell.PanelContainer.CurrentPanelId == VerificationPanel.IdValue;

        public Visibility UpdateTextVisibility
        {
            get { return _updateTextVisibility; }
            set
            {
                _updateTextVisibility = value;
                // Raising the change notification by name lets the bound view pick up the new
                // visibility.
                RaisePropertyChanged("UpdateTextVisibility");
            }
        }

        /// <summary>
        /// The command is built on first access and reused after that.
        /// </summary>
        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand(args => Refresh()));

        /// <summary>
        /// Each access wraps the same _results collection in a new read-only view, so changes to
        /// _results show through every wrapper.
        /// </summary>
        public ReadOnlyObservableCollection<VerificationResultVM> Results => new ReadOnlyObservableCollection<VerificationResultVM>(_results);

        private void PopulateResults()
        {
            UpdateTextVisibility = Visibility.Visible;

            var rules = IoC.Default.GetAll<IVerificationRule>().ToList();
        }

        /// <summary>
        /// Обновляет отображение списка объектов
        /// </summary>
        public void Refresh()
        {
            if (!PanelIsVisible)
                return;

            PopulateResults();
        }
    }
}
