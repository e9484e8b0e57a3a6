/*
 * Undo history of scene commands: commands are registered, undone singly or all after a given one,
 * with events for list changes and undo availability.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public interface ICommandHistoryService
    {
        void RegisterCommand(ISceneCommand command);

        bool HasCommandsToUndo { get; }

        event EventHandler HasCommandsToUndoChanged;

        void UndoLastCommand();

        void UndoAllAfter(ISceneCommand command);

        IEnumerable<ISceneCommand> RegisteredCommands { get; }

        event EventHandler RegisteredCommandsChanged;
    }
}
