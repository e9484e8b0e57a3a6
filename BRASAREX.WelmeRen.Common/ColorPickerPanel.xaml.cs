/*
 * Lets a user pick a color in three ways: from a color-wheel image, by typing red, green and blue
 * values into three text boxes, or by clicking a standard-color swatch. The wheel and text routes
 * assign CustomColor, and its setter refreshes the preview brush, the three text boxes and the
 * pointer position. Swatches write the backing field directly. Pixel colors are read one at a time
 * from the image's bitmap and cached in a static grid shared by all instances. A swatch click only
 * arms a flag, and the following mouse-up on the panel then closes the nearest enclosing
 * ContextMenu.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Interaction logic for ColorPickerPanel.xaml
    /// </summary>
    public partial class ColorPickerPanel : UserControl
    {
        /// <summary>
        /// Lazily filled cache of sampled pixel colors indexed [x, y], where null means the pixel
        /// has not been read yet. Because it is static, every panel instance shares it and it keeps
        /// its entries for the process lifetime.
        /// </summary>
        private static readonly Color?[,] CustomColorImage = new Color?[150, 150];
        /// <summary>
        /// Backing store for CustomColor. StandardColorSelected writes it directly, which skips the
        /// preview refresh.
        /// </summary>
        private Color _customColor = Colors.Transparent;
        /// <summary>
        /// Set by a swatch click and consumed by StackPanelMouseUp, so the menu closes on release
        /// rather than on press.
        /// </summary>
        private bool _closePanelOnMouseUp;

        public ColorPickerPanel()
        {
            this.InitializeComponent();

            // R, G and B values are applied when a box loses focus, not on each keystroke. KeyDown
            // only filters keys and handles Return.
            this._txtR.LostFocus += this.TxtRTextChanged;
            this._txtG.LostFocus += this.TxtGTextChanged;
            this._txtB.LostFocus += this.TxtBTextChanged;
            
            this._txtR.KeyDown += this.TxtRKeyDown;
            this._txtG.KeyDown += this.TxtGKeyDown;
            this._txtB.KeyDown += this.TxtBKeyDown;

            this._colorCanvas.MouseLeftButtonDown += this.ImageCircleMouseLeftButtonDown;
            this._colorCanvas.MouseLeftButtonUp += this.ImageCircleMouseLeftButtonUp;
            // Reruns the preview once the image has loaded, because the pointer search reads the
            // image source and loops over the canvas's actual size.
            this._image.Loaded += (o, e) =>
            {
                this.UpdateCustomColorPreview();
            };

            this._closePanelOnMouseUp = false;
        }

        public Color CustomColor
        {
            get { return this._customColor; }
            set
            {
                // Assigning the current color does nothing, so the preview, the text boxes and the
                // pixel scan are not rerun.
                if (this._customColor == value)
                {
                    return;
                }

                this._customColor = value;
                this.UpdateCustomColorPreview();
            }
        }

        /// <summary>
        /// Setting the text boxes' Text does not raise LostFocus, so this refresh does not loop
        /// back into the channel handlers.
        /// </summary>
        public void UpdateCustomColorPreview()
        {
            this._colorPreview.Background = new SolidColorBrush(this.CustomColor);
            this._txtR.Text = this.CustomColor.R.ToString(CultureInfo.InvariantCulture);
            this._txtG.Text = this.CustomColor.G.ToString(CultureInfo.InvariantCulture);
            this._txtB.Text = this.CustomColor.B.ToString(CultureInfo.InvariantCulture);

            // Moves the pointer to the first wheel pixel that matches the color. If no pixel is
            // within the threshold, the pointer keeps its old position.
            this.UpdateColorCirlePointerPositionFromCustomColor();
        }

        private void ImageCircleMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DetectColorFromColorCircle();
        }

        private void ImageCircleMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Marks the release handled so it stops routing upward through the panel.
            e.Handled = true;
        }

        /// <summary>
        /// Empty text is ignored and the blue value is kept. A number above 255, or one too large
        /// for Int32, is replaced by "255" and the method returns without applying it, so 255 takes
        /// effect only on a later focus loss.
        /// </summary>
        private void TxtBTextChanged(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(((TextBox)sender).Text))
            {
                return;
            }

            if (ExceedsByteRange(((TextBox)sender).Text))
            {
                ((TextBox)sender).Text = "255";
                return;
            }

            byte b = Convert.ToByte(((TextBox)sender).Text);
            // Keeps the current alpha and the other two channels and replaces only blue. Example:
            // color (10, 20, 30) with text "200" becomes (10, 20, 200).
            this.CustomColor = Color.FromArgb(this._customColor.A, this.CustomColor.R, this.CustomColor.G, b);
            // Runs the pointer scan even when the value was unchanged and the setter returned
            // early.
            this.UpdateColorCirlePointerPositionFromCustomColor();
        }

        /// <summary>
        /// Same steps as TxtBTextChanged, but replaces only green.
        /// </summary>
        private void TxtGTextChanged(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(((TextBox)sender).Text))
            {
                return;
            }

            if (ExceedsByteRange(((TextBox)sender).Text))
            {
                ((TextBox)sender).Text = "255";
                return;
            }

            byte g = Convert.ToByte(((TextBox)sender).Text);
            this.CustomColor = Color.FromArgb(this._customColor.A, this.CustomColor.R, g, this.CustomColor.B);
            this.UpdateColorCirlePointerPositionFromCustomColor();
        }

        /// <summary>
        /// Same steps as TxtBTextChanged, but replaces only red.
        /// </summary>
        private void TxtRTextChanged(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(((TextBox)sender).Text))
            {
                return;
            }

            if (ExceedsByteRange(((TextBox)sender).Text))
            {
                ((TextBox)sender).Text = "255";
                return;
            }

            byte r = Convert.ToByte(((TextBox)sender).Text);
            this.CustomColor = Color.FromArgb(this._customColor.A, r, this.CustomColor.G, this.CustomColor.B);
            this.UpdateColorCirlePointerPositionFromCustomColor();
        }

        private void TxtBKeyDown(object sender, KeyEventArgs e)
        {
            this.NumericValidation(e);
        }

        private void TxtGKeyDown(object sender, KeyEventArgs e)
        {
            this.NumericValidation(e);
        }

        private void TxtRKeyDown(object sender, KeyEventArgs e)
        {
            this.NumericValidation(e);
        }

        /// <summary>
        /// Reads all three boxes at once with alpha fixed at 255, whereas the LostFocus handlers
        /// keep the current alpha.
        /// </summary>
        private Color MakeColorFromRgb()
        {
            byte r = Convert.ToByte(this._txtR.Text);
            byte g = Convert.ToByte(this._txtG.Text);
            byte b = Convert.ToByte(this._txtB.Text);
            return Color.FromArgb(255, r, g, b);
        }

        private void NumericValidation(KeyEventArgs e)
        {
            // Tab passes through so focus can move, which in turn runs the LostFocus handlers.
            if (e.Key == Key.Tab)
            {
                return;
            }

            // Return commits all three boxes together and is marked handled so it goes no further.
            if (e.Key == Key.Return)
            {
                this.CustomColor = this.MakeColorFromRgb();
                this.UpdateColorCirlePointerPositionFromCustomColor();
                e.Handled = true;
                return;
            }

            // Проверка на число
            if (!byte.TryParse(e.Key.ToString().Substring(1), out _))
            {
                // A key passes only if its enum name, minus the first character, parses as a byte.
                // Key.D7 gives "D7", then "7", and is let through. Key.A leaves nothing to parse
                // and is blocked by marking it handled.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Takes the swatch color from the Border's background, which is cast to SolidColorBrush.
        /// The field is set without the setter, so the preview and pointer stay as they were.
        /// Marking the press handled stops its routing, and closing waits for the mouse-up.
        /// </summary>
        private void StandardColorSelected(object sender, MouseButtonEventArgs e)
        {
            var color = (Border)sender;
            this._customColor = ((SolidColorBrush)color.Background).Color;
            this._closePanelOnMouseUp = true;
            e.Handled = true;
        }

        /// <summary>
        /// Walks up the logical Parent chain from this control and closes the first ContextMenu
        /// found. If the chain ends without one, nothing happens.
        /// </summary>
        private void CloseParentMenu()
        {
            FrameworkElement parent = this;
            while (parent != null)
            {
                if (parent is ContextMenu)
                {
                    ((ContextMenu)parent).IsOpen = false;
                    break;
                }

                if (parent.Parent == null)
                {
                    break;
                }
                
                parent = (FrameworkElement)parent.Parent;
            }
        }

        private void DetectColorFromColorCircle()
        {
            // The mouse position in canvas coordinates is truncated to whole pixels, so (37.8,
            // 12.4) samples pixel (37, 12).
            this.CustomColor = ColorFromImage((int)Mouse.GetPosition(this._colorCanvas).X, (int)Mouse.GetPosition(this._colorCanvas).Y);
            // Places the pointer at the exact mouse position instead of searching for the color.
            this.UpdateColorCirlePointerPositionFromMouse();
        }

        private void UpdateColorCirlePointerPositionFromMouse()
        {
            // Offsets by 5 so the pointer's top-left corner sits 5 units up and left of the click
            // point.
            this._epPointer.SetValue(Canvas.LeftProperty, Mouse.GetPosition(this._colorCanvas).X - 5);
            this._epPointer.SetValue(Canvas.TopProperty, Mouse.GetPosition(this._colorCanvas).Y - 5);

            this._colorCanvas.InvalidateVisual();
        }

        /// <summary>
        /// Scans the canvas column by column, each from top to bottom, and stops at the first pixel
        /// similar to the custom color. Each pixel not yet seen costs a bitmap crop, while later
        /// scans reuse the static cache.
        /// </summary>
        private void UpdateColorCirlePointerPositionFromCustomColor()
        {
            for (int i = 0; i < this._colorCanvas.ActualWidth; i++)
            {
                for (int j = 0; j < this._colorCanvas.ActualHeight; j++)
                {
                    Color c = ColorFromImage(i, j);
                    if (this.ColorsAreSimilar(c, this._customColor))
                    {
                        // Update the pointer with these coordinates.
                        this._epPointer.SetValue(Canvas.LeftProperty, (double)(i - 5));
                        this._epPointer.SetValue(Canvas.TopProperty, (double)(j - 5));

                        // Redraw the canvas.
                        this._epPointer.InvalidateVisual();
                        this._colorCanvas.InvalidateVisual();

                        // Stop searching.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns black when there is no bitmap source or when (i, j) lies outside its width and
        /// height.
        /// </summary>
        private Color ColorFromImage(int i, int j)
        {
            var imageSource = this._image.Source as BitmapSource;
            if (imageSource == null)
            {
                return Colors.Black;
            }

            if (i >= imageSource.Width || j >= imageSource.Height || i < 0 || j < 0)
            {
                return Colors.Black;
            }

            if (CustomColorImage[i, j] != null)
            {
                return CustomColorImage[i, j].Value;
            }

            // Crops a 1x1 region and copies its 4 bytes with a stride of 4. The bytes are taken as
            // blue, green, red, so pixels[2] is red, and alpha is forced to 255 before caching.
            var c = new CroppedBitmap(imageSource, new Int32Rect(i, j, 1, 1));
            byte[] pixels = new byte[4];
            c.CopyPixels(pixels, 4, 0);

            return (CustomColorImage[i, j] = Color.FromArgb(255, pixels[2], pixels[1], pixels[0])).Value;
        }

        /// <summary>
        /// The sum of absolute channel differences must be under 20, and alpha is ignored. Example:
        /// (100, 100, 100) against (105, 110, 100) gives 5 + 10 + 0 = 15, so they match.
        /// </summary>
        private bool ColorsAreSimilar(Color color1, Color color2)
        {
            return Math.Abs(color1.R - color2.R) + Math.Abs(color1.G - color2.G) + Math.Abs(color1.B - color2.B) < 20;
        }

        /// <summary>
        /// Values that fit in Int32 but exceed 255 return true. Anything too large for Int32 throws
        /// OverflowException, which is caught and also returns true.
        /// </summary>
        private static bool ExceedsByteRange(string text)
        {
            try
            {
                return Convert.ToInt32(text) > 255;
            }
            catch (OverflowException)
            {
                return true;
            }
        }

        /// <summary>
        /// Handles each mouse-up that reaches the panel. The menu closes once per swatch click
        /// because the flag is cleared before closing.
        /// </summary>
        private void StackPanelMouseUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (this._closePanelOnMouseUp)
            {
                this._closePanelOnMouseUp = false;
                this.CloseParentMenu();
            }
        }
    }
}
