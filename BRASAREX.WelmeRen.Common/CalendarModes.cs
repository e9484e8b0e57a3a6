/*
 * Calendar display granularities: none, decade, year and month.
 */
namespace BRASAREX.WelmeRen.Common
{
    public enum CalendarModes
    {
        None,
        Decade,
        Year,
        Month
    }
}
