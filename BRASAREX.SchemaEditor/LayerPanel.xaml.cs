/*
 * A WPF panel for the shell's "LeftPanel" container that shows layers in edit mode only. One
 * shared instance is kept in a static field. Every constructor call overwrites that field, so
 * Default returns the most recently built panel, or lazily builds one. Initialize binds the panel
 * to LayerPanelVM.Default, while Activate and Deactivate do nothing. A scroll handler moves the
 * hide-layers button when the vertical scrollbar's state changes.
 */
using System;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal partial class LayerPanel : IShellPanel
    {
        public static readonly Guid PanelId = new Guid("618358cc-ebf5-4a58-a6aa-f89e0b42e667");

        private static LayerPanel _default;
        /// <summary>
        /// Builds a panel on first access only if none has been constructed yet, because the
        /// constructor also fills _default.
        /// </summary>
        public static LayerPanel Default => _default ?? (_default = new LayerPanel());

        public LayerPanel()
        {
            InitializeComponent();
            PanelIsVisible = true;
            // The field is overwritten even when the panel is created elsewhere, so Default points
            // at this instance from now on.
            _default = this;
        }

        /// <summary>
        /// Reads back as null until Initialize has set a LayerPanelVM as DataContext.
        /// </summary>
        public LayerPanelVM ViewModel { get { return DataContext as LayerPanelVM; } private set { DataContext = value; } }

        #region Implementation of IShellPanel

        public Guid Id => PanelId;

        public string ContainerName => "LeftPanel";

        public string ShortHeader => IoC.LanguageIsEnglish ? "Layers" : "Слои";
        public double OrderIndex => 3;
        public System.Windows.FrameworkElement UI => this;
        public bool PanelIsVisible { get; set; }
        public bool IsForEditModeOnly => true;

        public void Initialize()
        {
            ViewModel = LayerPanelVM.Default;
        }

        public void Activate()
        {
        }

        public void Deactivate()
        {
        }

        #endregion

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // When the computed scrollbar visibility equals this panel's own Visibility value, the
            // button gets a 39-unit right margin instead of 23, 16 units wider.
            if (LayerScrollViewer.ComputedVerticalScrollBarVisibility == Visibility) {
                btnHideLayers.Margin = new System.Windows.Thickness(0, 0, 39, 0);
            }
            else {
                btnHideLayers.Margin = new System.Windows.Thickness(0, 0, 23, 0);
            }
        }
    }
}
