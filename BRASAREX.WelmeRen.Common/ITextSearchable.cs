/*
 * Visual object that takes part in text search, supplying text, name, icon, location and result
 * priority.
 */
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public interface ITextSearchable : IVisualObject
    {
        string DisplayName { get; }
        ImageSource Icon { get; }
        Point SearchableLocation();
        double SearchResultPriority { get; }
        string SearchableText();
    }
}
