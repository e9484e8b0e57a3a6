/*
 * Contextual ribbon tab for a selected node object, shown only in edit mode, with buttons that
 * rotate the node left or right through shell commands.
 */
namespace BRASAREX.SchemaEditor {
    using BRASAREX.WelmeRen.Common;
    using Fluent;
    using System;
    using System.Windows;

    /// <summary>
    /// Контекстная вкладка узлового объекта схемы (поворот).
    /// </summary>
    internal partial class RibbonNodeTab : RibbonTabItem, IContextualRibbonTab {

        public static readonly Guid IdValue = new Guid("5d8f3b1e-6c42-4f0a-9b7d-2e1a4c8f6d93");

        public Guid Id => IdValue;

        public RibbonNodeTab() {
            InitializeComponent();
            Header = IoC.LanguageIsEnglish ? "Node" : "Объект";
            _btRotateLeft.Header = IoC.LanguageIsEnglish ? "Rotate left" : "Повернуть влево";
            _btRotateRight.Header = IoC.LanguageIsEnglish ? "Rotate right" : "Повернуть вправо";
        }

        public double OrderIndex => 1.0;

        public FrameworkElement UI => this;

        public string GroupName => IoC.LanguageIsEnglish ? "Node" : "Объект";

        /// <summary>
        /// Только в режиме редактирования и при выделенном узловом объекте.
        /// </summary>
        public bool IsApplicable(IVisualObject selectedObject) {
            // Both conditions must hold: edit display mode is enabled and the selection is an
            // INode. Any other object hides the tab.
            return IoC.Scene.HasDisplayModeEnabled(DisplayEditMode.ModeId) && selectedObject is INode;
        }

        /// <summary>
        /// Each click creates a new command and executes it with a null parameter, so no command
        /// state carries over between clicks.
        /// </summary>
        private void RotateLeftClick(object sender, RoutedEventArgs e) => new RotateNodeLeftShellCommand().Execute(null);

        private void RotateRightClick(object sender, RoutedEventArgs e) => new RotateNodeRightShellCommand().Execute(null);
    }
}
