/*
 * Object kinds for vent modes: fans, bulkheads, heaters, or Nothing.
 */
namespace BRASAREX.WelmeRen.Common
{
    public enum VentModeObjectTypes
    {
        Fans,
        Bulkheads,
        Heaters,
        Nothing,
    }
}
