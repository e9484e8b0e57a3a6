/*
 * Two gas release input modes: by intensity (0) or by measurements (1).
 */
namespace BRASAREX.WelmeRen.Common
{
    public enum GasReleaseTypes
    {
        ByIntensity = 0,
        ByMeasurements = 1,
    }
}
