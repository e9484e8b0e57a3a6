/*
 * Extends the gradient display mode contract with a sequence of ColorIndication entries.
 */
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public interface ISceneCustomGradientDisplayMode : ISceneGradientDisplayMode
    {
        IEnumerable<ColorIndication> ColorIndications { get; }
    }
}
