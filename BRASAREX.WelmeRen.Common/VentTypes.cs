/*
 * Two vent types: Regular and Reversed.
 */
namespace BRASAREX.WelmeRen.Common
{
    public enum VentTypes
    {
        Regular,
        Reversed,
    }
}
