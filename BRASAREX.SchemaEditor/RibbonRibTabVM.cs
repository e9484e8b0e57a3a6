/*
 * View model behind the airway tab. It exposes six commands for connecting, disconnecting,
 * thickening, thinning, reversing and merging airways. Each command is built on the first read of
 * its property and reused afterwards. One SelectionChanged handler asks them all to re-check
 * whether they can run whenever the selection changes.
 */
namespace BRASAREX.SchemaEditor {
    using BRASAREX.WelmeRen.Common;
    using System.Collections.Generic;
    using System.Linq;

    internal class RibbonRibTabVM : ViewModelBase {

        // Identity
        private ConnectRibToOtherRibsShellCommand _combineWithOtherRibsFromAllLayersCommand;

        private DisconnectRibShellCommand _uncombineCommand;

        // Thickness
        private IncreaseRibThicknessShellCommand _increaseThicknessCommand;

        private DecreaseRibThicknessShellCommand _decreaseThicknessCommand;

        // Direction
        private static ChangeSelectedObjectsDirectionShellCommand _reverseCommand;

        // Merge & Divide
        private MergeSelectedRibsShellCommand _mergeSelectedRibsCommand;

        public ConnectRibToOtherRibsShellCommand CombineWithOtherRibsFromAllLayersCommand
            => this._combineWithOtherRibsFromAllLayersCommand ?? (this._combineWithOtherRibsFromAllLayersCommand = new ConnectRibToOtherRibsShellCommand());

        public DisconnectRibShellCommand UncombineCommand
            => this._uncombineCommand ?? (this._uncombineCommand = new DisconnectRibShellCommand());
        
        public IncreaseRibThicknessShellCommand IncreaseThicknessCommand
          => this._increaseThicknessCommand ?? (this._increaseThicknessCommand = new IncreaseRibThicknessShellCommand());

        public DecreaseRibThicknessShellCommand DecreaseThicknessCommand
          => this._decreaseThicknessCommand ?? (this._decreaseThicknessCommand = new DecreaseRibThicknessShellCommand());

        /// <summary>
        /// The backing field is static, unlike the others. The first RibbonRibTabVM to read this
        /// property creates the command, and every later instance of this view model receives that
        /// same object.
        /// </summary>
        public ChangeSelectedObjectsDirectionShellCommand ReverseCommand
            => _reverseCommand ?? (_reverseCommand = new ChangeSelectedObjectsDirectionShellCommand());

        public MergeSelectedRibsShellCommand MergeSelectedRibsCommand
            => this._mergeSelectedRibsCommand ?? (this._mergeSelectedRibsCommand = new MergeSelectedRibsShellCommand());

        public RibbonRibTabVM() {
            // The handler reads each property, which creates any command not yet bound, and
            // refreshes every command so each button tracks the new selection.
            IoC.Scene.SelectionChanged += (o, e) => {
                this.MergeSelectedRibsCommand.RefreshCanExecute();
                this.CombineWithOtherRibsFromAllLayersCommand.RefreshCanExecute();
                this.UncombineCommand.RefreshCanExecute();
                this.IncreaseThicknessCommand.RefreshCanExecute();
                this.DecreaseThicknessCommand.RefreshCanExecute();
                this.ReverseCommand.RefreshCanExecute();
                this.MergeSelectedRibsCommand.RefreshCanExecute();
            };
        }

        private IEnumerable<IRib> SelectedRibs => IoC.Scene.SelectedObjects.OfType<IRib>();
    }
}
