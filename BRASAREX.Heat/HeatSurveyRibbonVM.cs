/*
 * Holds the heat survey ribbon's five commands. Each is created on the first read of its property
 * and then cached in a private field, so repeated reads return the same instance. The properties
 * are typed as ICommand, and HeatSurveyRibbon reads all five in its constructor to build its
 * buttons.
 */
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class HeatSurveyRibbonVM : ViewModelBase
    {
        /// <summary>
        /// Null until the matching property is first read; nothing else assigns these fields.
        /// </summary>
        private SetRockTemperaturesCommand _setRockTemperaturesCommand;
        private EditRockTemperatureParamsCommand _editRockTemperatureParamsCommand;
        private SetRibQsCommand _setRibQsCommand;
        private DistributeAirTCommand _distributeAirTCommand;
        private EditTemperatureDistributionParamsCommand _editTemperatureDistributionParamsCommand;

        /// <summary>
        /// Creates no commands; they appear only on demand.
        /// </summary>
        public HeatSurveyRibbonVM()
        {
        }

        public ICommand SetRockTemperaturesCommand
        {
            get { return _setRockTemperaturesCommand ?? (_setRockTemperaturesCommand = new SetRockTemperaturesCommand()); }
        }

        public ICommand EditRockTemperatureParamsCommand
        {
            get { return _editRockTemperatureParamsCommand ?? (_editRockTemperatureParamsCommand = new EditRockTemperatureParamsCommand()); }
        }

        public ICommand SetRibQsCommand
        {
            get { return _setRibQsCommand ?? (_setRibQsCommand = new SetRibQsCommand()); }
        }

        public ICommand DistributeAirTCommand
        {
            get { return _distributeAirTCommand ?? (_distributeAirTCommand = new DistributeAirTCommand()); }
        }

        public ICommand EditTemperatureDistributionParamsCommand
        {
            get { return _editTemperatureDistributionParamsCommand ?? (_editTemperatureDistributionParamsCommand = new EditTemperatureDistributionParamsCommand()); }
        }
    }
}
