/*
 * Supplies the schema ribbon tab with its shell commands, grouped as coordinates, transformations,
 * analysis and optimization. The bound buttons and any other readers share one command instance
 * per property for the life of the view model. No command exists until its property is read.
 */
namespace BRASAREX.SchemaEditor {
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// View model for the schema tab; each command is built on first access and reused.
    /// </summary>
    internal class RibbonSchemaTabVM : ViewModelBase {

        /// <summary>
        /// One backing field per command; each stays null until its property is first read.
        /// </summary>
        private SetNorthShellCommand _setNorthCommand;
        private SetGeolocationScaleShellCommand _setGeolocationScaleCommand;
        private SetUnitsShellCommand _setUnitsCommand;
        private SetProjectionTypeShellCommand _setProjectionTypeCommand;
        private MoveSchemaShellCommand _moveSchemaCommand;
        private SetSchemaScaleShellCommand _scaleSchemaCommand;
        private RotateSchemaShellCommand _rotateSchemaCommand;
        private MeasureSchemaDistanceShellCommand _measureDistanceCommand;
        private CompareSchemesShellCommand _compareSchemesCommand;
        private OptimizeNetShellCommand _optimizeNetCommand;
        private IntegrateNodeOnRibsShellCommand _integrateNodeOnRibsCommand;
        private SetObjectNumbersShellCommand _setObjectNumbersCommand;
        private ReplaceRibItemsShellCommand _replaceRibItemsCommand;

        // Coordinates
        public SetNorthShellCommand SetNorthCommand => _setNorthCommand ?? (_setNorthCommand = new SetNorthShellCommand());
        public SetGeolocationScaleShellCommand SetGeolocationScaleCommand => _setGeolocationScaleCommand ?? (_setGeolocationScaleCommand = new SetGeolocationScaleShellCommand());
        public SetUnitsShellCommand SetUnitsCommand => _setUnitsCommand ?? (_setUnitsCommand = new SetUnitsShellCommand());
        public SetProjectionTypeShellCommand SetProjectionTypeCommand => _setProjectionTypeCommand ?? (_setProjectionTypeCommand = new SetProjectionTypeShellCommand());

        // Transformations
        public MoveSchemaShellCommand MoveSchemaCommand => _moveSchemaCommand ?? (_moveSchemaCommand = new MoveSchemaShellCommand());
        /// <summary>
        /// ScaleSchemaCommand exposes a SetSchemaScaleShellCommand stored in _scaleSchemaCommand;
        /// the property name differs from the command type's name.
        /// </summary>
        public SetSchemaScaleShellCommand ScaleSchemaCommand => _scaleSchemaCommand ?? (_scaleSchemaCommand = new SetSchemaScaleShellCommand());
        public RotateSchemaShellCommand RotateSchemaCommand => _rotateSchemaCommand ?? (_rotateSchemaCommand = new RotateSchemaShellCommand());

        // Analysis
        public MeasureSchemaDistanceShellCommand MeasureDistanceCommand => _measureDistanceCommand ?? (_measureDistanceCommand = new MeasureSchemaDistanceShellCommand());
        public CompareSchemesShellCommand CompareSchemesCommand => _compareSchemesCommand ?? (_compareSchemesCommand = new CompareSchemesShellCommand());

        // Optimization
        public OptimizeNetShellCommand OptimizeNetCommand => _optimizeNetCommand ?? (_optimizeNetCommand = new OptimizeNetShellCommand());
        public IntegrateNodeOnRibsShellCommand IntegrateNodeOnRibsCommand => _integrateNodeOnRibsCommand ?? (_integrateNodeOnRibsCommand = new IntegrateNodeOnRibsShellCommand());
        public SetObjectNumbersShellCommand SetObjectNumbersCommand => _setObjectNumbersCommand ?? (_setObjectNumbersCommand = new SetObjectNumbersShellCommand());
        public ReplaceRibItemsShellCommand ReplaceRibItemsCommand => _replaceRibItemsCommand ?? (_replaceRibItemsCommand = new ReplaceRibItemsShellCommand());
    }
}
