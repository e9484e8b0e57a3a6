/*
 * Builds the heat survey ribbon group: it creates its view model, binds it as the data context and
 * adds one button per command. The interface properties report a fixed name, placement and order
 * to the host.
 */
using Fluent;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal partial class HeatSurveyRibbon : RibbonGroupBox, IExtraUIElement
    {
        public HeatSurveyRibbon()
        {
            InitializeComponent();

            // Each command must implement IShellCommand for its caption; the cast below throws
            // otherwise.
            var viewModel = new HeatSurveyRibbonVM();
            DataContext = viewModel;

            // Кнопки команд подписаны их именами.
            foreach (var command in new[] { viewModel.SetRockTemperaturesCommand, viewModel.EditRockTemperatureParamsCommand, viewModel.SetRibQsCommand, viewModel.DistributeAirTCommand, viewModel.EditTemperatureDistributionParamsCommand })
                Items.Add(new Button { Header = ((IShellCommand)command).DisplayName, Command = command });
        }

        public string ElementName
        {
            get { return "Heat"; }
        }

        public string Location
        {
            get { return "Before"; }
        }

        public double OrderIndex
        {
            get { return 1; }
        }

        /// <summary>
        /// Returns the group itself, so the host shows this very control.
        /// </summary>
        public System.Windows.FrameworkElement UI
        {
            get { return this; }
        }
    }
}
