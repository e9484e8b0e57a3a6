namespace BRASAREX.IndustrialControlSystem
{
    /// <summary>
    /// How doors are connected in the modelling parameters.
    /// </summary>
    internal enum DoorConnections
    {
        Parallel,
        Sequential,
    }

    /// <summary>
    /// Варианты прироста/убыли производительности по мере продвижения к выходу
    /// </summary>
    internal enum FanSpeedChangeRates
    {
        /// <summary> Производительность не меняется </summary>
        Even,
        ProportionalToSpeed,
        ProportionalToSquareSpeed
    }
}
