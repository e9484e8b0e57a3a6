/*
 * Holds the ribbon tab's seven delete and select commands. Each is created lazily on the first
 * read of its property and then reused. The constructor subscribes to the scene's selection-change
 * event, so every command re-checks whether it can run whenever the selection changes. Because the
 * handler reads the properties, the first selection change also creates any command the view had
 * not yet bound.
 */
using BRASAREX.WelmeRen.Common;
using System.Windows;

namespace BRASAREX.EmergencyPlan
{
    class RibbonRibTabVM : ViewModelBase
    {
        private DeleteAllPositionRibsCommand _deletePositionRibsCommand;
        public DeleteAllPositionRibsCommand DeletePositionRibsCommand {
            get {
                // The command is created on first access and cached in the field, so the instance
                // the ribbon binds to is the same object that the selection handler refreshes. The
                // other six properties follow the same pattern.
                if (_deletePositionRibsCommand == null) _deletePositionRibsCommand = new DeleteAllPositionRibsCommand();
                return _deletePositionRibsCommand;
            }
        }
        private DeleteAllEscapewaysCommand _deleteEscapewaysCommand;
        public DeleteAllEscapewaysCommand DeleteEscapewaysCommand {
            get {
                if (_deleteEscapewaysCommand == null) _deleteEscapewaysCommand = new DeleteAllEscapewaysCommand();
                return _deleteEscapewaysCommand;
            }
        }
        private DeleteAllRescueRoutesCommand _deleteRescueRoutesCommand;
        public DeleteAllRescueRoutesCommand DeleteRescueRoutesCommand {
            get {
                if (_deleteRescueRoutesCommand == null) _deleteRescueRoutesCommand = new DeleteAllRescueRoutesCommand();
                return _deleteRescueRoutesCommand;
            }
        }

        private SelectRibsPositionCommand _selectRibsPositionCommand;
        public SelectRibsPositionCommand SelectRibsPositionCommand {
            get {
                if (_selectRibsPositionCommand == null) _selectRibsPositionCommand = new SelectRibsPositionCommand();
                return _selectRibsPositionCommand;
            }
        }

        private SelectEscapewaysPositionCommand _selectEscapewaysPositionCommand;
        public SelectEscapewaysPositionCommand SelectEscapewaysPositionCommand {
            get {
                if (_selectEscapewaysPositionCommand == null) _selectEscapewaysPositionCommand = new SelectEscapewaysPositionCommand();
                return _selectEscapewaysPositionCommand;
            }
        }

        private SelectReserveEscapewaysPositionCommand _selectReserveEscapewaysPositionCommand;
        public SelectReserveEscapewaysPositionCommand SelectReserveEscapewaysPositionCommand {
            get {
                if (_selectReserveEscapewaysPositionCommand == null) _selectReserveEscapewaysPositionCommand = new SelectReserveEscapewaysPositionCommand();
                return _selectReserveEscapewaysPositionCommand;
            }
        }

        private SelectRescueRoutesPositionCommand _selectRescueRoutesPositionCommand;
        public SelectRescueRoutesPositionCommand SelectRescueRoutesPositionCommand {
            get {
                if (_selectRescueRoutesPositionCommand == null) _selectRescueRoutesPositionCommand = new SelectRescueRoutesPositionCommand();
                return _selectRescueRoutesPositionCommand;
            }
        }

        /// <summary>
        /// IoC.Scene must already exist when this runs; if it is null, the subscription below
        /// throws.
        /// </summary>
        public RibbonRibTabVM()
        {
            // The handler is attached once per instance, and nothing in this class detaches it, so
            // the scene's event keeps a reference to this view model.
            IoC.Scene.SelectionChanged += (o, e) => {
                                                        // Each call only asks the command to re-evaluate its
                                                        // availability for the new selection; none of the
                                                        // commands is executed here.
                                                        DeletePositionRibsCommand.RefreshCanExecute();
                                                        DeleteEscapewaysCommand.RefreshCanExecute();
                                                        DeleteRescueRoutesCommand.RefreshCanExecute();
                                                        SelectRibsPositionCommand.RefreshCanExecute();
                                                        SelectEscapewaysPositionCommand.RefreshCanExecute();
                                                        SelectReserveEscapewaysPositionCommand.RefreshCanExecute();
                                                        SelectRescueRoutesPositionCommand.RefreshCanExecute();
                                                    };
        }
    }
}
