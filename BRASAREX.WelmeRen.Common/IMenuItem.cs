/*
 * A menu entry under a named parent, ordered by index, with an icon, an Execute action and
 * CanExecute state with its change event.
 */
using System;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public interface IMenuItem
    {
        string Name { get; }

        string ParentMenuName { get; }

        string DisplayName { get; }

        double OrderIndex { get; }

        bool CanExecute { get; }

        ImageSource Icon { get; }

        void Execute();

        event EventHandler CanExecuteChanged;

        void Initialize();
    }
}
