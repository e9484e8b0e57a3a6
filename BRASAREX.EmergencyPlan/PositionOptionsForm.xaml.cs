/*
 * Shows the emergency plan's position settings as a WPF options page. InitializeForm copies values
 * from PositionOptions.Default and ShellOptions.Default into the controls, and Save writes the
 * edited values back to the same sources. Each of these two methods ends by calling a private
 * helper for the table column, font and page settings. The three main table column widths share a
 * validation rule that checks their sum, and OnBrasarexWidthsChanged splits what remains of 100
 * between the two route columns. Save raises a shell event when the show-only-visible-positions
 * setting changes.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Вигляд вкладки «Позиції» з опціями екстреного плану.
    /// </summary>
    partial class PositionOptionsForm : UserControl, IOptionsForm
    {
        #region Fields

        /// <summary>
        /// Fixed identifier returned by Id, so the form has the same identity on every run.
        /// </summary>
        public static readonly Guid IdValue = new Guid("35fd90e6-f9db-4de6-ac6a-19342d37ae23");
        /// <summary>
        /// Passed to IoC.Shell.RaiseShellEvent from Save when the show-only-visible-positions
        /// setting changes; it is public, so code outside this class can reference it.
        /// </summary>
        public static readonly Guid ShowOnlyVisiblePositionsEventId =
            new Guid("feb41558-9df1-44d4-a83f-57f50339653c");

        #endregion Fields

        #region Properties

        public Guid Id => IdValue;

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Ініціалізує екземпляр з ініціалізацією компонент вигляду.
        /// </summary>
        public PositionOptionsForm()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        #region IOptionsForm Implementation

        public string DisplayName =>
            IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public double OrderIndex => 3;

        public FrameworkElement UI => this;

        public void InitializeForm()
        {
            // If building the font list throws either caught exception, the empty catches leave
            // both font lists without an item source, and the rest of the form is still filled in.
            try
            {
                // Names are sorted with the default string comparer, and the same array backs both
                // font combo boxes.
                string[] fontFamilies = Fonts.SystemFontFamilies
                    .Select((FontFamily f) => f.Source)
                    .OrderBy((string n) => n)
                    .ToArray();

                // Заповнюємо список елементів керування
                _cbFontFamily.ItemsSource = fontFamilies;
                // Заповнюємо список елементів керування зі списком родин шрифтів
                _cbBrasarexFontFamily.ItemsSource = fontFamilies;
            }
            catch (NullReferenceException)
            { }
            catch (InvalidOperationException)
            { }

            var options = PositionOptions.Default;

            _cbFontFamily.Text = options.DefaultFontFamily;
            // The sensor and edit-mode check boxes show the inverse of the ShellOptions flags, and
            // Save inverts them back, so a checked sensor box means TurnSensorsActive is false.
            _cbSensors.IsChecked = !ShellOptions.Default.TurnSensorsActive;
            // The stored radius is in pixels, while the box shows a diameter in millimetres; Save
            // reverses this by converting the diameter back to pixels and halving it.
            _tbPositionDiameter.SelectedValue = 2 * Conversions
                .FromPixelToMm(options.DefaultRadius);
            _cpBorderColor.SelectedColor = options.DefaultBorderColor;
            _cbEnableErPlanModeOnStartup.IsChecked = !ShellOptions.Default.TurnEditModeOnStartup;
            _cbTransparentSmoke.IsChecked = options.DrawTransparentSmoke;
            _cbAutomaticBrasarexExport.IsChecked = options.AutomaticBrasarexExport;
            _cbShowOnlyVisiblePositions.IsChecked = options.ShowOnlyVisiblePositions;
            // The flag picks exactly one radio button: false selects above-airways, true selects
            // inside-airways.
            if (!options.DrawEscapewaysInsideRibs)
            {
                _rbAboveAirways.IsChecked = true;
            }
            else
            {
                _tbInsideAirways.IsChecked = true;
            }
            _cbDisplayTocInExport.IsChecked = options.DisplayTocInExport;
            InitializeBrasarexTableOptions();
        }

        /// <summary>
        /// Fills the table column widths, font and page options and attaches WidthsValidation to
        /// the three main width boxes; the two route width boxes get no rule, and their values are
        /// set by OnBrasarexWidthsChanged.
        /// </summary>
        private void InitializeBrasarexTableOptions()
        {
            var options = PositionOptions.Default;


            // Ширина колонки «Події»
            _tbBrasarexEventsWidth.SelectedValue = options.BrasarexEventsWidth;
            // Перевіряємо суму ширин колонок
            _tbBrasarexEventsWidth.AddValidationRule((double? value) => WidthsValidation(value));
            // Ширина колонки «Сили і засоби»
            _tbBrasarexExecutorsWidth.SelectedValue = options.BrasarexExecutorsWidth;
            // Перевіряємо суму ширин колонок
            _tbBrasarexExecutorsWidth.AddValidationRule((double? value) => WidthsValidation(value));
            // Ширина колонки «Пути пересування»
            _tbBrasarexPathsWidth.SelectedValue = options.BrasarexPathsWidth;
            // Перевіряємо суму ширин колонок
            _tbBrasarexPathsWidth.AddValidationRule((double? value) => WidthsValidation(value));
            // Ширина колонки «Маршрут 1»
            _tbBrasarexFirstRoutesWidth.SelectedValue = options.BrasarexFirstRoutesWidth;
            // Ширина колонки «Маршрут 2»
            _tbBrasarexSecondRoutesWidth.SelectedValue = options.BrasarexSecondRoutesWidth;

            // Родина шрифту
            _cbBrasarexFontFamily.Text = options.BrasarexFontFamily;
            // Розмір шрифту
            _tbBrasarexFontSize.SelectedValue = options.BrasarexFontSize;
            _cbShowEmptyLinesInBrasarex.IsChecked = options.ShowEmptyLinesInBrasarex;
            _cbShowRouteInOwnBrasarexPage.IsChecked = options.ShowRouteInOwnBrasarexPage;
        }

        public void Save()
        {
            var options = PositionOptions.Default;
            bool showOnlyVisible;

            // The radius is written only when the box holds a valid value, so an empty or invalid
            // entry leaves the stored radius unchanged; for example, 10 mm is stored as
            // FromMmToPixel(10) / 2.
            if (_tbPositionDiameter.SelectedValue.HasValue
                && _tbPositionDiameter.SelectedValueIsValid())
            {
                options.DefaultRadius = Conversions
                    .FromMmToPixel(_tbPositionDiameter.SelectedValue.Value) / 2;
            }
            options.DefaultBorderColor = _cpBorderColor.SelectedColor;

            // A blank or whitespace-only font name keeps the previous font; otherwise the
            // surrounding spaces are trimmed before the name is stored.
            if (!string.IsNullOrWhiteSpace(_cbFontFamily.Text))
            {
                options.DefaultFontFamily = _cbFontFamily.Text.Trim();
            }

            // A null (indeterminate) check state counts as unchecked, so it sets the flag to true.
            ShellOptions.Default.TurnEditModeOnStartup =
                !(_cbEnableErPlanModeOnStartup.IsChecked == true);
            ShellOptions.Default.TurnSensorsActive =
                !(_cbSensors.IsChecked == true);
            options.DrawTransparentSmoke = _cbTransparentSmoke.IsChecked == true;
            options.AutomaticBrasarexExport = _cbAutomaticBrasarexExport.IsChecked == true;

            // Comparing with the stored value before assigning means the shell event fires only on
            // a real change, and the option is assigned first so that any handler reading it sees
            // the new value.
            showOnlyVisible = _cbShowOnlyVisiblePositions.IsChecked == true;
            if (showOnlyVisible != options.ShowOnlyVisiblePositions)
            {
                options.ShowOnlyVisiblePositions = showOnlyVisible;

                // Оновлюємо видимість позицій, якщо значення змінилося
                IoC.Shell.RaiseShellEvent(ShowOnlyVisiblePositionsEventId);
            }
            else
            {
                options.ShowOnlyVisiblePositions = showOnlyVisible;
            }

            // If neither radio button is checked, DrawEscapewaysInsideRibs keeps its stored value.
            if (_rbAboveAirways.IsChecked == true)
            {
                options.DrawEscapewaysInsideRibs = false;
            }
            else if (_tbInsideAirways.IsChecked == true)
            {
                options.DrawEscapewaysInsideRibs = true;
            }

            options.DisplayTocInExport = _cbDisplayTocInExport.IsChecked == true;

            SaveBrasarexTableOptions();
        }

        private void SaveBrasarexTableOptions()
        {
            var options = PositionOptions.Default;

            // All five widths are saved only when the three validated boxes pass together. If any
            // of them fails, every width, including the two route widths, keeps its stored value,
            // while the font and page options below are still saved.
            if (_tbBrasarexEventsWidth.SelectedValueIsValid() &&
                _tbBrasarexExecutorsWidth.SelectedValueIsValid() &&
                _tbBrasarexPathsWidth.SelectedValueIsValid())
            {
                // Ширина колонки «Події»
                if (_tbBrasarexEventsWidth.SelectedValue.HasValue)
                {
                    options.BrasarexEventsWidth = _tbBrasarexEventsWidth.SelectedValue.Value;
                }
                // Ширина колонки «Сили і засоби»
                if (_tbBrasarexExecutorsWidth.SelectedValue.HasValue)
                {
                    options.BrasarexExecutorsWidth = _tbBrasarexExecutorsWidth.SelectedValue.Value;
                }
                // Ширина колонки «Пути пересування»
                if (_tbBrasarexPathsWidth.SelectedValue.HasValue)
                {
                    options.BrasarexPathsWidth = _tbBrasarexPathsWidth.SelectedValue.Value;
                }
                // Ширина колонки «Маршрут 1»
                if (_tbBrasarexFirstRoutesWidth.SelectedValue.HasValue)
                {
                    options.BrasarexFirstRoutesWidth = _tbBrasarexFirstRoutesWidth.SelectedValue.Value;
                }
                // Ширина колонки «Маршрут 2»
                if (_tbBrasarexSecondRoutesWidth.SelectedValue.HasValue)
                {
                    options.BrasarexSecondRoutesWidth = _tbBrasarexSecondRoutesWidth.SelectedValue.Value;
                }
            }

            // Родина шрифту
            if (!string.IsNullOrWhiteSpace(_cbBrasarexFontFamily.Text))
            {
                options.BrasarexFontFamily = _cbBrasarexFontFamily.Text.Trim();
            }
            // Розмір шрифту
            if (_tbBrasarexFontSize.SelectedValue.HasValue && _tbBrasarexFontSize.SelectedValueIsValid())
            {
                // The cast truncates toward zero, so 11.7 is stored as 11.
                options.BrasarexFontSize = (int)_tbBrasarexFontSize.SelectedValue.Value;
            }
            options.ShowEmptyLinesInBrasarex = _cbShowEmptyLinesInBrasarex.IsChecked == true;
            options.ShowRouteInOwnBrasarexPage = _cbShowRouteInOwnBrasarexPage.IsChecked == true;
        }

        #endregion IOptionsForm Implementation

        #region Utils

        /// <summary>
        /// Контролює суму ширин колонок.
        /// </summary>
        private CheckResult WidthsValidation(double? value)
        {
            // The result depends on the current sum of the three main width boxes read by
            // GetSumWidth and carries the localized width error text; for 40, 30 and 30 the sum is
            // 100, so the condition is true.
            return new CheckResult(
                GetSumWidth() >= 100,
                IoC.Language.Text(PositionOptionsFormTextModule.WidthErrorId));
        }
        /// <summary>
        /// Розподіляє залишок ширини порівну між колонками маршрутів.
        /// </summary>
        private void OnBrasarexWidthsChanged(object sender, EventArgs e)
        {
            // The two route columns share what is left of 100: widths 30, 25 and 25 sum to 80,
            // giving 10 each, while a sum of 110 gives a negative remainder that is clamped to 0.
            double width = GetSumWidth();
            double width2 = Math.Max((100 - width) / 2, 0);

            // Each box's rule reads all three widths, so after any change all three boxes are
            // checked again; the results are discarded here.
            _tbBrasarexEventsWidth.SelectedValueIsValid();
            _tbBrasarexExecutorsWidth.SelectedValueIsValid();
            _tbBrasarexPathsWidth.SelectedValueIsValid();

            _tbBrasarexFirstRoutesWidth.SelectedValue = width2;
            _tbBrasarexSecondRoutesWidth.SelectedValue = width2;
        }
        /// <summary>
        /// Повертає сумарну ширину колонок.
        /// </summary>
        private double GetSumWidth()
        {
            // An empty box counts as 0, so clearing one width lowers the sum instead of failing.
            double width1 = _tbBrasarexEventsWidth.SelectedValue.GetValueOrDefault();
            double width2 = _tbBrasarexExecutorsWidth.SelectedValue.GetValueOrDefault();
            double width3 = _tbBrasarexPathsWidth.SelectedValue.GetValueOrDefault();

            return width1 + width2 + width3;
        }

        #endregion Utils

        #endregion Methods
    }
}
