/*
 * A scene display mode with change notification, a schema-editing flag and a priority index.
 */
using System.ComponentModel;

namespace BRASAREX.WelmeRen.Common
{
    public interface IDefaultSceneDisplayMode : ISceneDisplayMode, INotifyPropertyChanged
    {
        bool IsSchemaEditingMode { get; }

        double PriorityIndex { get; }
    }
}
