using System;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// A shell command run by one of its keyboard shortcuts.
    /// </summary>
    public class ShellCommandShortcutExecutedArgs : EventArgs
    {
        public ShellCommandShortcutExecutedArgs(IShellCommand shellCommand, KeyboardShortcut shortcut)
        {
            ShellCommand = shellCommand;
            Shortcut = shortcut;
        }

        public IShellCommand ShellCommand { get; }

        public KeyboardShortcut Shortcut { get; }
    }
}
