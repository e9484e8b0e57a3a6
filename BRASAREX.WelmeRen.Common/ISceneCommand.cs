namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Contains functionality of command for scene.
    /// </summary>
    public interface ISceneCommand
    {
        /// <summary>
        /// If it is True, then this command doesn't change the tab
        /// </summary>
        bool NotChangeTab { get; set; }
        /// <summary>
        /// Readable command name
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Returns True if command is already executed
        /// </summary>
        bool IsExecuted { get; }

        /// <summary>
        /// Executes command and returns compensating command for undo/redo operations
        /// </summary>
        ISceneCommand Execute();

        /// <summary>
        /// Undoes changes made by the command
        /// </summary>
        void Undo();

        /// <summary>
        /// Registers the command in the scene. Usually it is Scene.Execute(this)
        /// </summary>
        bool Register();
    }
}
