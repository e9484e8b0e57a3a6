/*
 * View model for an inaccuracy options form that copies values from VentSurveyOptions.Default into
 * editable properties when constructed and writes them back only when SaveOptions is called. The
 * relative inaccuracy is shown as a percentage but stored as a fraction, and the chosen inaccuracy
 * type decides which value field is visible.
 */
using BRASAREX.WelmeRen.Common;
using System.Windows;

namespace BRASAREX.VentSurvey
{
    public class VentSurveyOptionsFormVM : ViewModelBase
    {
        private InaccuracyTypes? _selectedType;
        public InaccuracyTypes SelectedType
        {
            get { return _selectedType.GetValueOrDefault(); }
            set
            {
                _selectedType = value;
                // Both visibility properties are computed from SelectedType, so bound controls
                // must be told to re-read them whenever the type changes.
                RaisePropertyChanged(nameof(VisibilityPercentValue));
                RaisePropertyChanged(nameof(VisibilityAbsoluteValue));
            }
        }

        public double WrongQPercent { get; set; }

        public double WrongQAbsolute { get; set; }

        public bool IgnoreRibsDirections { get; set; }

        /// <summary>
        /// Hidden, unlike Collapsed, keeps the hidden field's layout space.
        /// </summary>
        public Visibility VisibilityPercentValue => SelectedType == InaccuracyTypes.Relative
                                                    ? Visibility.Visible
                                                    : Visibility.Hidden;
        
        public Visibility VisibilityAbsoluteValue => SelectedType == InaccuracyTypes.Absolute
                                                    ? Visibility.Visible
                                                    : Visibility.Hidden;

        public VentSurveyOptionsFormVM()
        {
            PopulateOptions();
        }

        public void PopulateOptions()
        {
            // Stored fraction becomes a percentage, e.g. 0.05 shows as 5.
            WrongQPercent        = VentSurveyOptions.Default.WrongQPercent * 100;
            WrongQAbsolute       = VentSurveyOptions.Default.WrongQAbsolute;
            SelectedType         = VentSurveyOptions.Default.WrongQIsAbsolute ? InaccuracyTypes.Absolute : InaccuracyTypes.Relative;
            IgnoreRibsDirections = VentSurveyOptions.Default.IgnoreRibsDirections;

            // The auto-properties raise no notifications themselves, so bindings learn of the
            // loaded values only through Refresh.
            Refresh();
        }

        public void SaveOptions()
        {
            // Reverses the scaling from PopulateOptions: 5 is stored as 0.05.
            VentSurveyOptions.Default.WrongQPercent          = WrongQPercent / 100;
            VentSurveyOptions.Default.WrongQAbsolute         = WrongQAbsolute;
            // Any type other than Absolute is saved as the relative setting.
            VentSurveyOptions.Default.WrongQIsAbsolute       = SelectedType == InaccuracyTypes.Absolute;
            VentSurveyOptions.Default.IgnoreRibsDirections   = IgnoreRibsDirections;
        }

        private void Refresh()
        {
            RaisePropertyChanged(nameof(WrongQPercent));
            RaisePropertyChanged(nameof(WrongQAbsolute));
            RaisePropertyChanged(nameof(SelectedType));
            RaisePropertyChanged(nameof(IgnoreRibsDirections));
        }

    }
}
