/*
 * Maps a dictionary element's string value to a formatted string.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface IDictionaryElementValueFormatter
    {
        string Format(string elementValue);
    }
}
