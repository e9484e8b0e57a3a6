/*
 * View model of the pipe ribbon tab. It exposes six commands as lazily created properties for the
 * ribbon's bindings. It also listens to shell-wide events and runs a fresh command when one of
 * four known event ids arrives, so the pump editor, pump save and load, and pipe editor can be
 * started from elsewhere in the shell.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    class PipeRibbonTabVM : ViewModelBase
    {
        #region Constructors

        public PipeRibbonTabVM()
        {
            // Each PipeRibbonTabVM instance adds its own handler to the shell event.
            IoC.Shell.OnShellEvent += (o, e) =>
            {
                // The checks are independent ifs, but because the four ids differ, at most one
                // branch runs per event.
                if (e.EventId == OpenPumpEditorEventId)
                {
                    // A new command object is built for each event instead of reusing the cached
                    // property below, and it is executed with a null parameter.
                    new OpenPumpEditorCommand().Execute(null);
                }

                if (e.EventId == SavePumpsEventId)
                {
                    new SavePumpsCommand().Execute(null);
                }

                if (e.EventId == LoadPumpsEventId)
                {
                    new LoadPumpsCommand().Execute(null);
                }

                if (e.EventId == OpenPipeEditorEventId)
                {
                    new OpenPipeEditorCommand().Execute(null);
                }
            };
            
        }

        #endregion

        #region Public Properties And Commands

        /// <summary>
        /// These ids are compared with e.EventId in the constructor's handler; they are private, so
        /// senders have to use the same Guid values.
        /// </summary>
        private static readonly Guid OpenPumpEditorEventId = new Guid("b698e347-b67d-4c8b-b5a3-deef343d67cf");
        private static readonly Guid SavePumpsEventId = new Guid("73ac0375-3fad-46e7-b4b2-19e15665dbca");
        private static readonly Guid LoadPumpsEventId = new Guid("244693cd-1876-480d-949c-02e15742ce23");
        private static readonly Guid OpenPipeEditorEventId = new Guid("3a8c8f3d-55b6-4c80-aa00-f51c29912bb7");

        private LoadPumpsCommand _loadPumpsCommand;
        public LoadPumpsCommand LoadPumpsCommand
        {
            get
            {
                // The command is created on first read and then reused, so bindings always get the
                // same instance; the five properties below follow the same pattern.
                return _loadPumpsCommand ?? (_loadPumpsCommand = new LoadPumpsCommand());
            }
        }

        private SavePumpsCommand _savePumpsCommand;
        public SavePumpsCommand SavePumpsCommand
        {
            get
            {
                return _savePumpsCommand ?? (_savePumpsCommand = new SavePumpsCommand());
            }
        }


        private CalculateWaterFlowCommand _calculateWaterFlowCommand;
        public CalculateWaterFlowCommand CalculateWaterFlowCommand
        {
            get
            {
                return _calculateWaterFlowCommand ?? (_calculateWaterFlowCommand = new CalculateWaterFlowCommand());
            }
        }

        private EditWaterFlowCalculationParametersCommand _editWaterFlowCalculationParametersCommand;
        public EditWaterFlowCalculationParametersCommand EditWaterFlowCalculationParametersCommand
        {
            get
            {
                return _editWaterFlowCalculationParametersCommand ?? (_editWaterFlowCalculationParametersCommand = new EditWaterFlowCalculationParametersCommand());
            }
        }

        private OpenPipeEditorCommand _openPipeEditorCommand;
        public OpenPipeEditorCommand OpenPipeEditorCommand
        {
            get
            {
                return _openPipeEditorCommand ?? (_openPipeEditorCommand = new OpenPipeEditorCommand());
            }
        }

        private OpenPumpEditorCommand _openPumpEditorCommand;
        public OpenPumpEditorCommand OpenPumpEditorCommand
        {
            get
            {
                return _openPumpEditorCommand ?? (_openPumpEditorCommand = new OpenPumpEditorCommand());
            }
        }
        #endregion

    }
}
