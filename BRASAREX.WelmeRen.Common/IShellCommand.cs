/*
 * Extends WPF ICommand with a Guid Id, display texts, a category, default keyboard shortcuts and
 * an auto-repeat flag for shell commands.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace BRASAREX.WelmeRen.Common
{
    public interface IShellCommand : ICommand
    {
        Guid Id { get; }
        string DisplayName { get; }
        string Description { get; }
        string CategoryName { get; }

        void RefreshCanExecute();
        
        IEnumerable<KeyboardShortcut> DefaultShortcuts();
        bool CanBeAutoRepeated { get; }
    }
}
