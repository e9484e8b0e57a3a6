/*
 * Holds the rock temperature settings shared by the dialog, the settings handlers and the task
 * through one lazily created Default instance. A new instance starts from the constants below,
 * with both flags false.
 */
namespace BRASAREX.Heat
{
    internal class SetRockTemperaturesTaskOptions
    {
        private static SetRockTemperaturesTaskOptions _default;

        /// <summary>
        /// No units are stated here; the form edits the step and the elevation as elevation
        /// quantities and the temperature as an air temperature.
        /// </summary>
        public const double DefaultGeothermalHeightStep = 30;

        public const double DefaultNeutralLayerTemperature = 5;

        public const double DefaultNeutralLayerElevation = -10;

        public static SetRockTemperaturesTaskOptions Default
        {
            get { return _default ?? (_default = new SetRockTemperaturesTaskOptions()); }
        }

        public SetRockTemperaturesTaskOptions()
        {
            NeutralLayerElevation = DefaultNeutralLayerElevation;
            NeutralLayerTemperature = DefaultNeutralLayerTemperature;
            GeothermalHeightStep = DefaultGeothermalHeightStep;
        }

        public double NeutralLayerElevation { get; set; }

        public double NeutralLayerTemperature { get; set; }

        public double GeothermalHeightStep { get; set; }

        public bool UseVisibleRibsOnly { get; set; }

        public bool SetWallTemperatures { get; set; }
    }
}
