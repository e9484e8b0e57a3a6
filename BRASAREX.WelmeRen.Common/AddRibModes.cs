/*
 * Three rib-adding modes with fixed integer values 0, 1 and 2.
 */
namespace BRASAREX.WelmeRen.Common
{
    public enum AddRibModes
    {
        NoCoordinates = 0,
        LengthAzimuthDip = 1,
        XYZ = 2
    }
}
