/*
 * Composite undoable command that runs a list of child commands as one history entry. Execute runs
 * the children in insertion order and Undo runs them in reverse. Both go through ExecuteAction,
 * which can suspend visual object events, route the work through the scene's postponed selection
 * change, and then re-render legend nodes. The container's IsExecuted follows its children: adding
 * an already executed child sets it. AfterExecution and AfterUndo fire after each run.
 */
namespace BRASAREX.WelmeRen.Common
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public class ContainerCommand : SceneCommandBase
	{
		/// <summary>
		/// Node code passed to Scene.Nodes to find the objects that are re-rendered when
		/// UpdateLegends is set.
		/// </summary>
		public const int LegendCodeValue = 1003;

		private string _displayName;

		private readonly System.Collections.Generic.List<ISceneCommand> _commands = new System.Collections.Generic.List<ISceneCommand>();

		public override string DisplayName {
			get {
				// An explicit name wins. Otherwise the name is empty with no children, the child's
				// name with one child, and "Name (n)" when all names match, so three "Selecting
				// objects" children give "Selecting objects (3)"; any other mix gets a generic
				// label.
				if (!string.IsNullOrEmpty(_displayName))
					return _displayName;
				if (_commands.Count == 0)
					return "";
				if (_commands.Count == 1)
					return _commands[0].DisplayName;
				string firstCommandDisplayName = _commands[0].DisplayName;
				if (_commands.All((ISceneCommand c)=> c.DisplayName == firstCommandDisplayName))
					return $"{firstCommandDisplayName} ({_commands.Count})";
				if (!IoC.LanguageIsEnglish)
					return "Команда-контейнер";
				return "Complex action";
			}
		}

		public System.Collections.Generic.IEnumerable<ISceneCommand> Commands {
			get {
				return _commands;
			}
		}

		public bool SupressSelectionChanged {
			get;
			set;
		}

		public bool SupressVisualObjectEvents {
			get;
			set;
		}

		public bool UpdateLegends {
			get;
			set;
		}

		public ContainerCommand(string displayName = null)
		{
			_displayName = displayName;
		}

		public ContainerCommand(params ISceneCommand[] commands)
			: this(null, commands)
		{
		}

		public ContainerCommand(string displayName = null, params ISceneCommand[] commands)
		{
			_displayName = displayName;
			if (commands != null) {
				List<ISceneCommand> list = commands.ToList();
				for (int count = list.Count, index = 0; index < count; index++) {
					ISceneCommand item = list[index];
					_commands.Add(item);
				}
				// A container built from already executed commands counts as executed, so
				// SceneCommandBase.Execute skips it, while Undo can still reverse it.
				IsExecuted = commands.Any((ISceneCommand c)=> c.IsExecuted);
			}
		}

		public void Add(ISceneCommand command)
		{
			if (command == null) {
				throw new System.ArgumentNullException("command");
			}
			_commands.Add(command);
			if (command.IsExecuted) {
				IsExecuted = true;
			}
		}

		public void Remove(ISceneCommand command)
		{
			if (command == null) {
				throw new System.ArgumentNullException("command");
			}
			_commands.Remove(command);
			// Recomputed after removal, so removing the last executed child makes the container
			// unexecuted.
			IsExecuted = _commands.Any((ISceneCommand c)=>c.IsExecuted);
		}

		protected override bool ExecuteInternal()
		{
			bool success = false;
			ExecuteAction(delegate
			{
				success = ExecuteCommands();
			});
			// Raised whether or not any child executed.
			this.AfterExecution?.Invoke(this, System.EventArgs.Empty);
			return success;
		}

		private void ExecuteAction(System.Action action)
		{
			if (SupressVisualObjectEvents) {
				IoC.Scene.SuspendVisualObjectChangedEvent();
			}
			if (SupressSelectionChanged) {
				IoC.Scene.PostponeSelectedObjectChanged(new System.Action(()=>action.Invoke()));
			} else {
				action.Invoke();
			}
			if (SupressVisualObjectEvents) {
				IoC.Scene.ResumeVisualObjectEvents();
			}
			if (UpdateLegends) {
				List<INode> list = IoC.Scene.Nodes(LegendCodeValue).ToList();
				for (int i = 0; i < list.Count; i++) {
					INode item = list[i];
					((IVisualObject)item).Render(false);
				}
			}
		}

		private bool ExecuteCommands()
		{
			if (_commands.Count == 0) {
				return false;
			}
			for (int i = 0; i < _commands.Count; i++) {
				ISceneCommand sceneCommand = _commands[i];
				sceneCommand.Execute();
			}
			// Success means at least one child ended up executed; a child that reports no change
			// does not stop the loop.
			return _commands.Any((ISceneCommand c)=> c.IsExecuted);
		}

		protected override void UndoInternal()
		{
			ExecuteAction(UndoCommands);
			this.AfterUndo?.Invoke(this, System.EventArgs.Empty);
		}

		private void UndoCommands()
		{
			// Reverse order undoes each child only after every child that ran after it has been
			// undone.
			for (int num = _commands.Count - 1; num >= 0; num--) {
				ISceneCommand sceneCommand = _commands[num];
				sceneCommand.Undo();
			}
		}

		public event EventHandler AfterExecution;

		public event EventHandler AfterUndo;
	}
}
