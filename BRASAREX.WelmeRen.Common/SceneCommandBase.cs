namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	/// Base for undoable scene commands; Execute runs once until it is undone, and Undo only
	/// after a successful execute.
	/// </summary>
	public abstract class SceneCommandBase : ISceneCommand
	{
		public abstract string DisplayName {
			get;
		}

		public bool NotChangeTab {
			get;
			set;
		}

		public bool IsExecuted {
			get;
			protected set;
		}

		public ISceneCommand Execute()
		{
			// Repeated Execute is a no-op, so a command cannot be applied twice.
			if (IsExecuted) {
				return this;
			}
			IoC.Scene.SupressTabChange = NotChangeTab;
			IsExecuted = ExecuteInternal();
			return this;
		}

		public void Undo()
		{
			if (IsExecuted) {
				UndoInternal();
				IsExecuted = false;
			}
		}

		protected abstract bool ExecuteInternal();

		protected abstract void UndoInternal();

		/// <summary>
		/// Returns false if not executed or when there is no command history.
		/// </summary>
		public bool Register()
		{
			if (!IsExecuted) {
				return false;
			}
			if (IoC.CommandHistory != null) {
				IoC.CommandHistory.RegisterCommand(this);
				return true;
			}
			return false;
		}
	}
}
