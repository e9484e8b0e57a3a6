/*
 * A dialog that edits one layer. The constructor copies the layer's name, color and elevation into
 * controls. OK writes them back, refreshes the layer only when its color changed, notifies the
 * scene and closes with a true result.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.SchemaEditor
{
    internal partial class LayerPropertiesForm
    {
        public ILayer Layer { get; private set; }

        public LayerPropertiesForm(ILayer layer)
        {
            // Checked before InitializeComponent, so a null layer fails before any UI is built.
            if (layer == null)
                throw new ArgumentNullException(nameof(layer));

            InitializeComponent();

            Layer = layer;
            _tbDisplayName.Text = layer.DisplayName;
            _cpColor.SelectedColor = layer.Color;
            // The elevation box is bound to the elevation quantity, so its text is in that
            // quantity's display units.
            UIControlHelpers.Configure(_tbElevation, ElevationQuantity.IdValue, layer.Elevation);
            _tbDisplayName.Focus();
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            Layer.DisplayName = _tbDisplayName.Text;
            if (Layer.Color != _cpColor.SelectedColor) {
                Layer.Color = _cpColor.SelectedColor;
                Layer.Refresh();
            }
            // Elevation is converted back from display units, and the callback assigns the result
            // to the layer.
            UIControlHelpers.ReadValue(_tbElevation, ElevationQuantity.IdValue, false, elevation => Layer.Elevation = elevation.Value);
            // Raised once, after name, color and elevation have all been written.
            IoC.Scene.RaiseVisualObjectChanged(Layer);

            DialogResult = true;
        }

        private void TbDisplayNameTextChanged(object sender, TextChangedEventArgs e)
        {
            // An empty name disables OK, so OkClick never stores an empty DisplayName.
            _btOk.IsEnabled = !string.IsNullOrEmpty(_tbDisplayName.Text);
        }
    }
}
