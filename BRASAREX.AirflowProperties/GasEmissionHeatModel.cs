namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Class represents heat model of gas emission.
    /// </summary>
    public class GasEmissionHeatModel : HeatModel
    {
        /// <summary> End time of gas emission (in seconds relative to beginning of the simulation). </summary>
        /// <remarks> Equals to 8 * 3600 seconds = 8 hours. </remarks>
        public const double GasEmissionEndTime = 8.0 * 3600.0;

        /// <summary> Time delta between algorithm calculations (in seconds). </summary>
        public const double GasEmissionTimeDelta = 10.0;


        /// <summary> Initializes new instance of <see cref="GasEmissionHeatModel" />. </summary>
        public GasEmissionHeatModel()
        {
            // The display name comes from the shared HeatModelService instance for the gas
            // emission type.
            DisplayName = HeatModelService.Default.GetModelName(HeatModelTypes.GasEmission);

            // The run ends at 8 h = 28800 s, with steps of at most 10 s, which gives up to 2880
            // steps, and the step size is checked against the model.
            EndTime = GasEmissionEndTime;
            MaxTimeIncrement = GasEmissionTimeDelta;
            CheckModelTimeIncrement = true;
            // Air is not recalculated, and neither air temperature nor wall heat is modelled; this
            // preset tracks only the gas emission.
            RecalculateAir = false;

            HasNaturalVentilation = false;
            HasAirPersistence = false;
            UsePreviousStepDataInterpolation = false;

            HasAirTemperature = false;
            HasWallHeat = false;

            HasAutoCompression = false;
            HasHumidity = false;
            HasHumiditySources = false;

            UseVisibleRibsOnly = true;
        }
    }
}
