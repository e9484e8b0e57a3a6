/*
 * A named WPF element with a location string and an order index.
 */
using System.Windows;

namespace BRASAREX.WelmeRen.Common
{
    public interface IExtraUIElement
    {
        string ElementName { get; }

        string  Location { get; }

        double OrderIndex { get; }

        FrameworkElement UI { get; }
    }
}
