/*
 * A button opens a context menu holding an inner picker, and closing the menu commits the inner
 * picker's CustomColor as SelectedColor. Each change of SelectedColor refreshes the preview
 * rectangle, the inner picker and HexValue, then raises SelectedColorChanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public partial class ColorPicker
    {
        /// <summary>
        /// Set while the context menu is open, so a click on the button then does not try to open
        /// it again.
        /// </summary>
        private bool _isContexMenuOpened;
        private string _hexValue = string.Empty;
        /// <summary>
        /// Defaults to transparent; the change callback keeps the preview in step with the value.
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color), typeof(ColorPicker), new PropertyMetadata(Colors.Transparent, OnSelectedColorChanged));

        public ColorPicker()
        {
            InitializeComponent();

            _colorPickerButton.ContextMenu.Closed += ContextMenuClosed;
            _colorPickerButton.ContextMenu.Opened += ContextMenuOpened;

            _colorPickerButton.PreviewMouseLeftButtonUp += ColorPickerButtonPreviewMouseLeftButtonUp;
        }

        public string HexValue
        {
            get { return _hexValue; }
            set { _hexValue = value; }
        }

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        private static void OnSelectedColorChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var colorPicker = (ColorPicker)o;
            colorPicker.UpdateSelectedColorInfo();

            // CustomColor is read after UpdateSelectedColorInfo has assigned SelectedColor to it,
            // so handlers get the new color.
            if (colorPicker.SelectedColorChanged != null)
                colorPicker.SelectedColorChanged(colorPicker._colorPicker.CustomColor);
        }

        public event System.Action<Color> SelectedColorChanged;

        private void ContextMenuOpened(object sender, RoutedEventArgs e)
        {
            _isContexMenuOpened = true;
        }

        private void ContextMenuClosed(object sender, RoutedEventArgs e)
        {
            if (_colorPickerButton.ContextMenu.IsOpen == false)
            {
                // A dependency property runs its change callback only when the value differs, so
                // the explicit refresh below still runs when the user kept the same color.
                SelectedColor = _colorPicker.CustomColor;
                UpdateSelectedColorInfo();
            }
            _isContexMenuOpened = false;
        }

        private void UpdateSelectedColorInfo()
        {
            _colorPicker.CustomColor = SelectedColor;
            _colorRectangle.Fill = new SolidColorBrush(_colorPicker.CustomColor);
            // For a color made from sRGB bytes, Color.ToString yields "#AARRGGBB", so HexValue
            // keeps that form; e.g. opaque red gives "#FFFF0000".
            HexValue = string.Format("#{0}", _colorPicker.CustomColor.ToString().Substring(1));
        }

        private void ColorPickerButtonPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_isContexMenuOpened == false)
            {
                if (_colorPickerButton.ContextMenu != null)
                {
                    if (_colorPickerButton.ContextMenu.IsOpen == false)
                    {
                        _colorPickerButton.ContextMenu.PlacementTarget = _colorPickerButton;
                        _colorPickerButton.ContextMenu.Placement = PlacementMode.Bottom;

                        ContextMenuService.SetPlacement(_colorPickerButton, PlacementMode.Bottom);

                        _colorPickerButton.ContextMenu.IsOpen = true;
                    }
                }
            }
        }

        private void ColorMenuOpened(object sender, RoutedEventArgs e)
        {
            _colorPicker.UpdateCustomColorPreview();
        }
    }
}
