/*
 * Editor section for a position's free-text evacuation paths. Initialize, Save and IsValidate pass
 * straight through to a PathsPositionRedactorSectionVM held as DataContext. A button builds escape
 * routes for the current position with Utils.GetEscapeRoutes. The result is inserted at the caret,
 * replacing any selection, when the text box has been focused and holds text; otherwise it
 * replaces the whole text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.UI.Forms.PositionRedactor
{
    /// <summary>
    /// Interaction logic for PathsPositionRedactorSection.xaml
    /// </summary>
    internal partial class PathsPositionRedactorSection : UserControl, IPositionRedactorSection
    {
        /// <summary>
        /// Fixed Guid returned as this section's Id.
        /// </summary>
        public static readonly Guid IdValue = new Guid("22368c34-36fc-4a4f-8846-b51328545d2c");

        /// <summary>
        /// Kept from Initialize so route generation works on the same position that the view model
        /// edits.
        /// </summary>
        private INode _currentPosition;
        /// <summary>
        /// Set to true on the first keyboard focus and never set back to false, so every later
        /// generation inserts at the caret.
        /// </summary>
        private bool AccidentPathsTextBoxIsFocused { get; set; }

        public PathsPositionRedactorSection()
        {
            InitializeComponent();
            ViewModel = new PathsPositionRedactorSectionVM();
        }

        /// <summary>
        /// Reads the view model back from DataContext; it is null if DataContext is replaced by
        /// another type.
        /// </summary>
        private PathsPositionRedactorSectionVM ViewModel
        {
            get { return DataContext as PathsPositionRedactorSectionVM; }
            set { DataContext = value; }
        }

        public Guid Id => IdValue;

        public string DisplayName  => IoC.Language.Text(PathsPositionRedactorSectionText.TitleId);

        /// <summary>
        /// Ordered relative to the routes section, which returns 3.
        /// </summary>
        public double OrderIndex => 2;

        public FrameworkElement UI => this;

        public void Initialize(INode position, PositionRedactorFormVM parentVM)
        {
            _currentPosition = position;
            ViewModel.Initialize(position);
        }

        public void Save()
        {
            ViewModel.Save();
        }

        public bool IsValidate()
        {
            return ViewModel.IsValidate();
        }

        private void SaveAccidentPathsTextBoxFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Only focus changes whose source is a TextBox count as focus on the paths box.
            if (e.Source is TextBox)
            {
                AccidentPathsTextBoxIsFocused = true;
            }
        }

        private void GenerateEscapeRoutesEvent(object sender, RoutedEventArgs routedEventArgs)
        {
            // Trailing newlines are trimmed so an insertion does not leave a blank line behind the
            // generated text.
            var route = Utils.GetEscapeRoutes(_currentPosition, string.Empty).TrimEnd('\n');

            var focused = AccidentPathsTextBoxIsFocused;
            var sourceText = _accidentPathsTextBox.Text;
            var caretPosition = _accidentPathsTextBox.SelectionStart;
            var selectionLength = _accidentPathsTextBox.SelectionLength;
            // Example: text "AB CD", caret 2, selection 1 and route "R": removing gives "ABCD",
            // inserting at 2 gives "ABRCD", and the caret moves to 2+1=3, just after the R.
            if (focused && !string.IsNullOrEmpty(sourceText))
            {
                if (selectionLength > 0)
                {
                    sourceText = sourceText.Remove(caretPosition, selectionLength);
                }
                var curPos = caretPosition + route.Length;
                route = sourceText.Insert(caretPosition, route);
                _accidentPathsTextBox.Text = route;
                _accidentPathsTextBox.Focus();
                _accidentPathsTextBox.CaretIndex = curPos;
                AccidentPathsTextBoxIsFocused = true;
            }
            else
            {
                // The text box was never focused or is empty, so the generated routes become its
                // entire content.
                _accidentPathsTextBox.Text = route;
            }
        }
    }
}
