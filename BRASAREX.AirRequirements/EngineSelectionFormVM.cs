/*
 * View model behind the engine selection window. It exposes the available engines sorted by
 * display name, tracks the chosen one, and offers a select command that is enabled only while an
 * engine is chosen. Running the command raises EngineSelected, which the window uses to close
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class EngineSelectionFormVM : ViewModelBase
    {
        private RelayCommand _selectCommand;
        public EventHandler EngineSelected;

        public RelayCommand SelectCommand
        {
            get
            {
                // Created on first read and reused afterward, so the CanExecute refresh in the
                // SelectedEngine setter acts on the same command the view is bound to.
                return _selectCommand ??
                       (_selectCommand = new RelayCommand(args => SelectedEngine != null,
                                                          args => Select()));
            }
        }


        #region Main Properties

        private StandardEngine _selectedEngine;


        public StandardEngine SelectedEngine
        {
            get { return _selectedEngine;}
            set
            {
                _selectedEngine = value;
                // Refreshing on every assignment enables or disables the select command as the
                // selection changes.
                SelectCommand.RefreshCanExecute();
                RaisePropertyChanged("SelectedEngine");
            }
        }


        public IEnumerable<StandardEngine> Engines
        {
            // Re-queried and sorted on each read; engines with equal DisplayName keep the
            // service's order.
            get { return EngineService.Default.Engines.OrderBy(e => e.DisplayName); }
        }

        #endregion

        private void Select()
        {
            // This repeats the CanExecute check, so a direct call with nothing selected raises no
            // event.
            if(SelectedEngine == null)
                return;
            EngineSelected?.Invoke(this, EventArgs.Empty);
        }
    }
}
