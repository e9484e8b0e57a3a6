/*
 * Keeps an ordered history of executed scene commands, oldest first and capped at 50, for undoing
 * changes to the scene. RegisterCommand appends only executed commands that are not already
 * listed. UndoAllAfter undoes the given command and every later one, newest first, removing each
 * from the list, and UndoLastCommand applies it to the newest entry. The history is cleared
 * whenever the scene reloads. Registering a command, undoing or clearing raises both change events
 * so listeners can refresh; the early returns raise none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
    /// <summary>
    /// Реализация сервиса по работе с историей сохраненных команд корректировки сцены.
    /// </summary>
    public class CommandHistoryService : ICommandHistoryService
    {
        /// <summary>
        /// Максимальная кол-во хранимых команд.
        /// </summary>
        public const Int32 MaxCommandCount = 50;

        /// <summary>
        /// Единственный экземпляр по умолчанию.
        /// </summary>
        private static CommandHistoryService _default;

        /// <summary>
        /// Выполненные команды.
        /// </summary>
        private readonly List<ISceneCommand> _executedCommands = new List<ISceneCommand>();

        /// <summary>
        /// Reachable only through Default; IoC.Scene must be available when Default is first read,
        /// because the constructor subscribes to it.
        /// </summary>
        private CommandHistoryService()
        {
            IoC.Scene.SceneReloaded += (o, e) => { this.Clear(); };
        }

        /// <summary>
        /// Единственный экземпляр по умолчанию.
        /// </summary>
        public static CommandHistoryService Default => _default ?? (_default = new CommandHistoryService());


        /// <inheritdoc />
        public Boolean HasCommandsToUndo => _executedCommands.Any();

        /// <inheritdoc />
        public void RegisterCommand(ISceneCommand command)
        {
            if (command == null) throw new ArgumentNullException(nameof(command));
            // Commands that were not executed are ignored, so only undoable work enters the
            // history.
            if (!command.IsExecuted) return;

            if (!this._executedCommands.Contains(command))
            {
                this._executedCommands.Add(command);
                // For example, adding the 51st command gives a count of 51, above 50, so the
                // oldest entry at index 0 is dropped, leaving 50.
                if (this._executedCommands.Count > MaxCommandCount)
                    this._executedCommands.RemoveAt(0);

                this.RaiseHasCommandsToUndoChanged();
                this.RaiseRegisteredCommandsChanged();
            }

        }

        /// <inheritdoc />
        public void Clear()
        {
            this._executedCommands.Clear();
            this.RaiseHasCommandsToUndoChanged();
            this.RaiseRegisteredCommandsChanged();
        }

        /// <inheritdoc />
        public void UndoLastCommand()
        {
            // An empty history returns without raising any event.
            if (this._executedCommands.Count == 0) return;

            var lastCommand = this._executedCommands.Last();
            this.UndoAllAfter(lastCommand);
        }

        /// <inheritdoc />
        public void UndoAllAfter(ISceneCommand command)
        {
            if (command == null) throw new ArgumentNullException(nameof(command));
            // A command that is not in the history is ignored and raises no event.
            if (!this._executedCommands.Contains(command)) return;

            var commandStartIndex = this._executedCommands.IndexOf(command);
            // A copy is taken because the loop removes items from the live list.
            var commandsToRemove = this._executedCommands.Skip(commandStartIndex).ToList();
            // For example, with history [A, B, C, D] and command B, the slice is [B, C, D]; the
            // loop undoes D, then C, then B, leaving [A]. Going backwards undoes later commands
            // before the ones they followed.
            for (Int32 i = commandsToRemove.Count - 1; i >= 0; i--)
            {
                var commandToRemove = commandsToRemove[i];
                commandToRemove.Undo();
                this._executedCommands.Remove(commandToRemove);
            }

            this.RaiseHasCommandsToUndoChanged();
            this.RaiseRegisteredCommandsChanged();
        }


        /// <inheritdoc />
        public IEnumerable<ISceneCommand> RegisteredCommands => _executedCommands;

        /// <inheritdoc />
        public event EventHandler RegisteredCommandsChanged;

        /// <summary>
        /// Вызвать <see cref="RegisteredCommandsChanged"/>.
        /// </summary>
        private void RaiseRegisteredCommandsChanged()
        {
            this.RegisteredCommandsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <inheritdoc />
        public event EventHandler HasCommandsToUndoChanged;

        /// <summary>
        /// Вызвать <see cref="HasCommandsToUndoChanged"/>.
        /// </summary>
        private void RaiseHasCommandsToUndoChanged()
        {
            this.HasCommandsToUndoChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
