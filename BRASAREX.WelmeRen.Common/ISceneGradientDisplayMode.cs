using System.ComponentModel;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Display mode with gradient coloring
    /// </summary>
    public interface ISceneGradientDisplayMode : ISceneDisplayMode, INotifyPropertyChanged
    {
        /// <summary>
        /// Display mode priority. Higher priority modes will override and ignore lower priority modes.
        /// </summary>
        double Priority { get; }
        /// <summary>
        /// Gradient bounds; null means no fixed bound is given. The spelling "Gradiant" is part of
        /// the contract.
        /// </summary>
        double? GradiantMaxValue { get; }
        double? GradiantMinValue { get; }
        /// <summary>
        /// Index of the color scheme used for the gradient.
        /// </summary>
        int GradientColorSchema { get; }
        string UnitOfMeasure { get; }
    }
}
