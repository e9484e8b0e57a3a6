/*
 * Two rib item location modes: OnRib and Floating.
 */
namespace BRASAREX.WelmeRen.Common
{
    public enum RibItemLocationModes
    {
        OnRib,
        Floating,
    }
}
