/*
 * Joins a rib's two end nodes to neighbouring ribs by running a separate RibEndNodeCombineCommand
 * for the FromNode and then for the ToNode, passing the UseRibsFromTheSameLayerLevel setting to
 * both. The combined command counts as done if either end changed. Undo reverses only the end
 * commands that actually executed, then redraws the rib.
 */
namespace BRASAREX.SchemaEditor
{
    using BRASAREX.WelmeRen.Common;

    internal class CombineRibCommand : SceneCommandBase
    {
        private readonly IRib _rib;
        /// <summary>
        /// Created in ExecuteInternal and null until the first execution, which is why undo checks
        /// for null before asking IsExecuted.
        /// </summary>
        private RibEndNodeCombineCommand _fromNodeCombineCommand;
        private RibEndNodeCombineCommand _toNodeCombineCommand;

        public CombineRibCommand(IRib rib)
        {
            if (rib is null)
            {
                throw new System.ArgumentNullException("rib");
            }

            _rib = rib;
        }

        /// <summary>
        /// Read only when the end commands are built in ExecuteInternal, so it must be set before
        /// Execute to have any effect.
        /// </summary>
        public bool UseRibsFromTheSameLayerLevel { get; set; }


        public override string DisplayName =>
            IoC.LanguageIsEnglish ? "Connecting airways" : "Соединение выработок";

        protected override bool ExecuteInternal()
        {
            _fromNodeCombineCommand = new RibEndNodeCombineCommand(_rib.FromNode, UseRibsFromTheSameLayerLevel, false);
            _fromNodeCombineCommand.Execute();

            _toNodeCombineCommand = new RibEndNodeCombineCommand(_rib.ToNode, UseRibsFromTheSameLayerLevel, false);
            _toNodeCombineCommand.Execute();

            _rib.Render(false);

            // True when at least one end was combined; e.g. FromNode joined and ToNode left alone
            // still counts as success.
            return _fromNodeCombineCommand.IsExecuted || _toNodeCombineCommand.IsExecuted;
        }

        protected override void UndoInternal()
        {
            if (_fromNodeCombineCommand != null && _fromNodeCombineCommand.IsExecuted)
            {
                _fromNodeCombineCommand.Undo();
            }

            if (_toNodeCombineCommand != null && _toNodeCombineCommand.IsExecuted)
            {
                _toNodeCombineCommand.Undo();
            }

            _rib.Render(false);
        }
    }
}
