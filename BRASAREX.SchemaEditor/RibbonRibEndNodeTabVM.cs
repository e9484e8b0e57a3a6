namespace BRASAREX.SchemaEditor {
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// View model behind the end-node tab. It exposes two commands, each created on first read and
    /// reused afterwards, and it re-evaluates whether they can run whenever the scene selection
    /// changes.
    /// </summary>
    internal class RibbonRibEndNodeTabVM : ViewModelBase {

        private ConnectEndNodeToOtherNodesCommand _connectToOtherNodesCommand;
        
        private DisconnectRibEndNodeShellCommand _uncombineAllCommand;
        
        public ConnectEndNodeToOtherNodesCommand ConnectToOtherNodesCommand
            => this._connectToOtherNodesCommand ?? (this._connectToOtherNodesCommand = new ConnectEndNodeToOtherNodesCommand(true));
        
        public DisconnectRibEndNodeShellCommand UncombineAllCommand
            => this._uncombineAllCommand ?? (this._uncombineAllCommand = new DisconnectRibEndNodeShellCommand());
        
        public RibbonRibEndNodeTabVM() {
            // Going through the properties creates either command if nothing has bound it yet, so
            // the refresh never meets a null field.
            IoC.Scene.SelectionChanged += (o, e) => {
                this.ConnectToOtherNodesCommand.RefreshCanExecute();
                this.UncombineAllCommand.RefreshCanExecute();
            };
        }
    }
}
