/*
 * Identifies a scene brush by Id and builds a WPF Brush from a given colour.
 */
using System;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public interface ISceneBrush
    {
        Guid Id { get; }
        Brush CreateBrush(Color brushColor);
    }
}
