/*
 * View model behind the equipment tab. It exposes reverse, move-forward and move-backward
 * commands, each created on first read and then reused. A single handler on the scene's
 * SelectionChanged event asks all three to re-check whether they can run, so their buttons enable
 * and disable as the selection changes.
 */
namespace BRASAREX.SchemaEditor {
    using BRASAREX.WelmeRen.Common;

    internal class RibbonRibItemTabVM : ViewModelBase {

        private ChangeSelectedObjectsDirectionShellCommand _reverseCommand;
        
        private MoveRibItemForwardShellCommand _moveForwardCommand;
        
        private MoveRibItemBackwardShellCommand _moveBackwardCommand;

        public ChangeSelectedObjectsDirectionShellCommand ReverseCommand
            => this._reverseCommand ?? (this._reverseCommand = new ChangeSelectedObjectsDirectionShellCommand());
        
        public MoveRibItemForwardShellCommand MoveForwardCommand
            => this._moveForwardCommand ?? (this._moveForwardCommand = new MoveRibItemForwardShellCommand());
        
        public MoveRibItemBackwardShellCommand MoveBackwardCommand
            => this._moveBackwardCommand ?? (this._moveBackwardCommand = new MoveRibItemBackwardShellCommand());
        
        public RibbonRibItemTabVM() {
            // Going through the properties creates any command the view has not bound yet.
            IoC.Scene.SelectionChanged += (o, e) => {
                this.ReverseCommand.RefreshCanExecute();
                this.MoveForwardCommand.RefreshCanExecute();
                this.MoveBackwardCommand.RefreshCanExecute();
            };
        }
    }
}
