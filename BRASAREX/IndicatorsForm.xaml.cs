/*
 * An options page for indicator settings that reads and writes the shared IndicatorOptions.Default
 * instance. InitializeForm copies each setting into the checkboxes and the font picker, and Save
 * copies the control values back onto the same instance, so Save changes the live options
 * directly. Font size is shown in millimetres but stored in pixels, so each direction converts it.
 */
using System;
using System.Windows.Controls;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal partial class IndicatorsForm : UserControl, IOptionsForm
    {
        public Guid Id
        {
            get { return IdValue; }
        }

        public IndicatorsForm()
        {
            InitializeComponent();
        }

        #region IOptionsForm members

        public string DisplayName
        {
            // The caption is looked up by id through the language service, and
            // IndicatorsFormTextModule supplies the text.
            get { return IoC.Language.Text(IndicatorsFormTextModule.IndicatorsAndFillsId); }
        }

        public double OrderIndex
        {
            get { return 2.9; }
        }

        public System.Windows.FrameworkElement UI
        {
            get { return this; }
        }

        public void InitializeForm()
        {
            var options = IndicatorOptions.Default;

            _cbIndicatorsHaveUnits.IsChecked = options.IndicatorsHaveUnits;
            _cbAutomaticInclusionCalculations.IsChecked = options.AutomaticInclusionCalculations;
            _cbIndicatorsHaveNames.IsChecked = options.IndicatorsHaveNames;
            _cbHideZeroIndicatorValues.IsChecked = options.HideZeroValues;

            _cppFont.TextFontFamily = options.DefaultFontFamily;
            // The picker works in millimetres while the options store pixels; Save reverses this
            // with FromMmToPixel.
            _cppFont.TextFontSize = Conversions.FromPixelToMm(options.DefaultFontSize);
            _cppFont.TextColor = IndicatorOptions.Default.DefaultFontColor;
            _cppFont.TextIsBold = options.DefaultFontIsBold;
            _cppFont.TextIsItalic = options.DefaultFontIsItalic;
        }

        public void Save()
        {
            var options = IndicatorOptions.Default;

            // IsChecked is a nullable bool, so comparing with true turns both an unchecked box and
            // an indeterminate null into false.
            options.IndicatorsHaveUnits = (_cbIndicatorsHaveUnits.IsChecked == true);
            options.AutomaticInclusionCalculations = (_cbAutomaticInclusionCalculations.IsChecked == true);
            options.IndicatorsHaveNames = (_cbIndicatorsHaveNames.IsChecked == true);
            options.HideZeroValues = (_cbHideZeroIndicatorValues.IsChecked == true);

            options.DefaultFontFamily = _cppFont.TextFontFamily;

            var fontSize = _cppFont.TextFontSize;
            // An empty font size leaves the stored DefaultFontSize as it was instead of resetting
            // it.
            if (fontSize.HasValue)
            {
                options.DefaultFontSize = Conversions.FromMmToPixel(fontSize.Value);
            }

            options.DefaultFontColor = _cppFont.TextColor;

            // TextIsBold and TextIsItalic are compared with true, so a null value from the picker
            // is stored as false.
            options.DefaultFontIsBold = _cppFont.TextIsBold == true;
            options.DefaultFontIsItalic = _cppFont.TextIsItalic == true;
        }

        #endregion //IOptionsForm members

        /// <summary>
        /// Fixed identifier that the Id property returns for this form.
        /// </summary>
        public static readonly Guid IdValue = new Guid("dd592f06-0c87-475e-b129-4f85c37bf4b9");
    }
}
