/*
 * Backs the hazard-position ribbon tab with ten command objects and keeps their enabled state in
 * step with the scene selection. Each command is created the first time its property is read and
 * is then reused, so bindings always reach one instance per command. The constructor hooks the
 * scene's SelectionChanged event and asks every command to re-evaluate whether it can run. Two
 * static helpers expose the current selection from IoC.Scene as nodes.
 */
using BRASAREX.WelmeRen.Common;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.EmergencyPlan
{
    internal class RibbonPositionTabVM : ViewModelBase
    {
        /// <summary>
        /// Each backing field stays null until its property getter first runs.
        /// </summary>
        private SelectPositionLocationCommand _selectLocationCommand;
        private RemovePositionLocationCommand _removeLocationCommand;
        private SelectEscapewaysCommand _selectEscapewaysCommand;
        private SelectReserveEscapewaysCommand _selectReserveEscapewaysCommand;
        private AutoSelectEscapewaysCommand _autoSelectEscapewaysCommand;
        private RemoveEscapewaysCommand _removeEscapewaysCommand;
        private SelectRescueRoutesCommand _selectRescueRoutesCommand;
        private RemoveRescueRoutesCommand _removeRescueRoutesCommand;
        private CreatePositionCopyCommand _createCopyCommand;
        private CopyOperatingPartCommand _copyOperatingPartCommand;

        public SelectPositionLocationCommand SelectLocationCommand
        {
            get
            {
                // The ?? assignment creates the command on first read and returns the cached
                // instance afterwards. Every command property below follows the same pattern.
                return _selectLocationCommand
                    ?? (_selectLocationCommand = new SelectPositionLocationCommand());
            }
        }

        public SelectEscapewaysCommand SelectEscapewaysCommand
        {
            get
            {
                return _selectEscapewaysCommand
                    ?? (_selectEscapewaysCommand = new SelectEscapewaysCommand());
            }
        }

        public SelectReserveEscapewaysCommand SelectReserveEscapewaysCommand
        {
            get
            {
                return _selectReserveEscapewaysCommand
                    ?? (_selectReserveEscapewaysCommand = new SelectReserveEscapewaysCommand());
            }
        }

        public AutoSelectEscapewaysCommand AutoSelectEscapewaysCommand
        {
            get
            {
                return _autoSelectEscapewaysCommand
                    ?? (_autoSelectEscapewaysCommand = new AutoSelectEscapewaysCommand());
            }
        }

        public SelectRescueRoutesCommand SelectRescueRoutesCommand
        {
            get
            {
                return _selectRescueRoutesCommand
                    ?? (_selectRescueRoutesCommand = new SelectRescueRoutesCommand());
            }
        }

        public RemovePositionLocationCommand RemoveLocationCommand
        {
            get
            {
                return _removeLocationCommand
                    ?? (_removeLocationCommand = new RemovePositionLocationCommand());
            }
        }

        public RemoveEscapewaysCommand RemoveEscapewaysCommand
        {
            get
            {
                return _removeEscapewaysCommand
                    ?? (_removeEscapewaysCommand = new RemoveEscapewaysCommand());
            }
        }

        public RemoveRescueRoutesCommand RemoveRescueRoutesCommand
        {
            get
            {
                return _removeRescueRoutesCommand
                    ?? (_removeRescueRoutesCommand = new RemoveRescueRoutesCommand());
            }
        }

        public CreatePositionCopyCommand CreateCopyCommand
        {
            get
            {
                return _createCopyCommand
                    ?? (_createCopyCommand = new CreatePositionCopyCommand());
            }
        }

        public CopyOperatingPartCommand CopyOperatingPartCommand
        {
            get
            {
                return _copyOperatingPartCommand
                    ?? (_copyOperatingPartCommand = new CopyOperatingPartCommand());
            }
        }

        public RibbonPositionTabVM()
        {
            // The handler goes through the properties rather than the fields, so any command not
            // yet created is built here on the first selection change and then refreshed. Nothing
            // in this class detaches the handler.
            IoC.Scene.SelectionChanged += delegate
            {
                SelectLocationCommand.RefreshCanExecute();
                RemoveLocationCommand.RefreshCanExecute();
                SelectEscapewaysCommand.RefreshCanExecute();
                SelectReserveEscapewaysCommand.RefreshCanExecute();
                AutoSelectEscapewaysCommand.RefreshCanExecute();
                RemoveEscapewaysCommand.RefreshCanExecute();
                SelectRescueRoutesCommand.RefreshCanExecute();
                RemoveRescueRoutesCommand.RefreshCanExecute();
                CreateCopyCommand.RefreshCanExecute();
                CopyOperatingPartCommand.RefreshCanExecute();
            };
        }

        /// <summary>
        /// Returns null when nothing is selected or when the last selected object is not an INode.
        /// Otherwise it passes the last selected node to PositionProperties.MainPosition and
        /// returns that result. Only the last selection counts, even when several objects are
        /// selected.
        /// </summary>
        public static INode SelectedPosition()
        {
            if (!(IoC.Scene.LastSelected is INode lastNode))
                return null;
            return PositionProperties.MainPosition(lastNode);
        }

        /// <summary>
        /// Unlike SelectedPosition, this keeps every selected INode and does not map them through
        /// PositionProperties.MainPosition. The query is deferred, so it reads the selection at the
        /// moment it is enumerated and yields nothing when no node is selected.
        /// </summary>
        public static IEnumerable<INode> SelectedPositions()
        {
            return IoC.Scene.SelectedObjects.OfType<INode>();
        }
    }
}
