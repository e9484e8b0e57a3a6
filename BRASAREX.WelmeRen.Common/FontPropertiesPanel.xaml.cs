/*
 * Code-behind for a panel that edits text font settings: family, size, color, bold and italic.
 * Each property reads or writes one child control directly, and no state is cached here. The
 * constructor fills the family list with the sorted source names of the installed system fonts.
 */
using System.Linq;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public partial class FontPropertiesPanel
    {
        public FontPropertiesPanel()
        {
            InitializeComponent();

            // If listing the system fonts throws, the exception is swallowed and the combo box is
            // left without items. The user can still type a family name.
            try
            {
                _cbFontFamily.ItemsSource = System.Windows.Media.Fonts.SystemFontFamilies.Select(f => f.Source)
                    .OrderBy(n => n);
            }
            catch (System.NullReferenceException)
            {
            }
            catch (System.InvalidOperationException)
            {
            }
            catch
            { }
        }

        public string TextFontFamily
        {
            // Returns the trimmed text, or null when the combo box text is null.
            get { return _cbFontFamily.Text?.Trim(); }
            set { _cbFontFamily.Text = value; }
        }

        public double? TextFontSize
        {
            get
            {
                // Parses the box's current text first, so a value that has been typed but not yet
                // committed is still counted. Null is returned when nothing parses or the parsed
                // value fails the box's validity check.
                _tbFontSize.ReadSelectedValueFromText();
                double? fontSize = _tbFontSize.SelectedValue;
                if (fontSize != null && _tbFontSize.SelectedValueIsValid())
                    return _tbFontSize.SelectedValue;

                return null;
            }

            set
            {
                _tbFontSize.SetSelectedValue(value);
            }
        }

        public System.Windows.Media.Color TextColor
        {
            get
            {
                return _cpTextColor.SelectedColor;
            }
            set
            {
                _cpTextColor.SelectedColor = value;
            }
        }

        /// <summary>
        /// Both getters pass the check box's nullable IsChecked through unchanged, so a null value
        /// means the indeterminate state.
        /// </summary>
        public bool? TextIsBold
        {
            get { return _cbFontIsBold.IsChecked; }
            set { _cbFontIsBold.IsChecked = value; }
        }

        public bool? TextIsItalic
        {
            get { return _cbFontIsItalic.IsChecked; }
            set { _cbFontIsItalic.IsChecked = value; }
        }
    }
}
