/*
 * XML-serializable registry of keyboard shortcuts for shell commands: shortcuts are added or
 * removed per command, default shortcuts can be restored and flagged per command, ProcessKey takes
 * a pressed key and returns a bool, and ShellCommandExecuted reports executed commands.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Xml.Serialization;

namespace BRASAREX.WelmeRen.Common
{
    public interface IKeyboardShortcutService : IXmlSerializable
    {
        void Clear();

        void Refresh();

        bool ProcessKey(Key key);

        event EventHandler<ShellCommandShortcutExecutedArgs> ShellCommandExecuted;

        IEnumerable<KeyboardShortcut> CommandShortcuts(Guid shellCommandId);

        IShellCommand RegisteredCommand(Guid shellCommandId);

        void SetCommandHasDefaultShortcuts(Guid shellCommandId, bool hasDefaultShortcuts);

        void SetDefaultShortcuts();

        Key? CurrentKeyPressed { get; set; }

        bool CommandHasDefaultShortcuts(Guid shellCommandId);

        void AddCommandShortcut(KeyboardShortcut shortcut, bool isDefaultShortcut = true);

        void RemoveCommandShortcut(KeyboardShortcut shortcut);
    }
}
