/*
 * An algorithm ranked among defaults by a PriorityIndex.
 */
using System.Windows.Controls;

namespace BRASAREX.WelmeRen.Common
{
    public interface IDefaultAlgorithm : IAlgorithm
    {
        double PriorityIndex { get; }
    }
}
