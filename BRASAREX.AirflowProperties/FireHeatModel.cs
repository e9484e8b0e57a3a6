namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Represents heat model of fire.
    /// </summary>
    public class FireHeatModel : HeatModel
    {
        /// <summary> End time of fire in seconds relative to beginning of the simulation. </summary>
        /// <remarks> Equals to 6 hours. </remarks>
        public const double FireEndTime = 6 * 3600.0;

        /// <summary> Time delta between calculations of fire area (in seconds). </summary>
        public const double FireTimeDelta = 10.0;


        /// <summary> Initializes new instance of <see cref="FireHeatModel" />. </summary>
        public FireHeatModel()
        {
            // The display name comes from the shared HeatModelService instance, so it follows
            // whatever name that service gives the fire type.
            DisplayName = HeatModelService.Default.GetModelName(HeatModelTypes.Fire);

            // The run ends at 6 h = 21600 s, with steps of at most 10 s, which gives up to 2160
            // steps.
            EndTime = FireEndTime;
            MaxTimeIncrement = FireTimeDelta;

            // Fire runs switch off auto-compression, humidity and air persistence; only visible
            // ribs are processed.
            HasAutoCompression = false;
            HasHumidity = false;
            HasHumiditySources = false;
            HasAirPersistence = false;
            UsePreviousStepDataInterpolation = false;
            UseVisibleRibsOnly = true;
        }
    }
}
