/*
 * View model behind the airflow calculation ribbon. It hands out one command object per action and
 * lets a shell event start the air calculation. Each command property creates its command on first
 * read and returns that same instance afterwards.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
    internal class AirflowCalculationRibbonVM : ViewModelBase
    {
        /// <summary>
        /// Shell events carrying this id trigger the air calculation.
        /// </summary>
        private static readonly Guid ExecuteCalculateAirEventId = new("4a599f99-3962-4715-b7a4-f7693426b6cf");

        private CalculateAirCommand _calculateAirCommand;
        private EditAirflowCalculationParametersCommand _editAirflowCalculationParametersCommand;
        private SaveCalculatedQsAsMeasuredCommand _saveModelQsAsActualCommand;
        private SaveModelQsInStationsCommand _saveModelQsInStationsCommand;
        private CalculateQDeviationCommand _calculateQDeviationCommand;
        private FindRecirculationShellCommand _findRecirculationCommand;
        private EditEstimateDeviationsParametersCommand _editEstimateDeviationsParametersCommand;

        /// <summary>
        /// The ??= operator creates the command only on first access, so bindings that read the
        /// property repeatedly share one instance.
        /// </summary>
        public EditEstimateDeviationsParametersCommand EditEstimateDeviationsParametersCommand =>
                _editEstimateDeviationsParametersCommand ??= new EditEstimateDeviationsParametersCommand();

        public CalculateAirCommand CalculateAirCommand =>
            _calculateAirCommand ??= new CalculateAirCommand();
        
        public EditAirflowCalculationParametersCommand EditAirflowCalculationParametersCommand =>
            _editAirflowCalculationParametersCommand ??= new EditAirflowCalculationParametersCommand();
        
        public SaveCalculatedQsAsMeasuredCommand SaveModelQsAsActualCommand =>
            _saveModelQsAsActualCommand ??= new SaveCalculatedQsAsMeasuredCommand();
        public SaveModelQsInStationsCommand SaveModelQsInStationsCommand =>
            _saveModelQsInStationsCommand ??= new SaveModelQsInStationsCommand();
        
        public CalculateQDeviationCommand CalculateQDeviationCommand =>
            _calculateQDeviationCommand ??= new CalculateQDeviationCommand();
        
        public FindRecirculationShellCommand FindRecirculationCommand =>
            _findRecirculationCommand ??= new FindRecirculationShellCommand();

        public AirflowCalculationRibbonVM()
        {
            // The handler runs a new CalculateAirCommand with a null parameter, not the cached
            // CalculateAirCommand instance. The subscription is made in the constructor, so one
            // handler is added for each view model created.
            IoC.Shell.OnShellEvent += (o, e) =>
            {
                if (e.EventId == ExecuteCalculateAirEventId)
                    new CalculateAirCommand().Execute(null);
            };
        }
    }
}
