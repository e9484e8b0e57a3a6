/*
 * Shows one rock heat distribution result in a WPF window as two line charts (wall and air
 * temperature along the run, with x in percent) and two colour grids (rock temperature by step and
 * radial layer, and air temperature by step). The constructor restores the window size and loads
 * the gradient control with the distribution's colour bounds in display units, but draws nothing.
 * Update must be called to build all four views. When the user changes the gradient range, the
 * handler writes the new bounds back into the shared distribution in internal units and redraws
 * only the two grids. Escape closes the window, and closing saves its size.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.Heat;
using BRASAREX.WelmeRen.Common;
using Settings = BRASAREX.Heat.Properties.Settings;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BRASAREX.Heat
{
    using Grid = System.Windows.Controls.Grid;

    /// <summary>
    /// Interaction logic for RockHeatDistributionForm.xaml
    /// </summary>
    internal partial class RockHeatDistributionForm : Window
    {
        /// <summary>
        /// Set once in the constructor. The gradient-range handler changes its
        /// Max/MinGradientTemperature in place, so any other holder of the same object sees the new
        /// bounds.
        /// </summary>
        public RockHeatDistribution HeatDistribution { get; private set; }

        public RockHeatDistributionForm(RockHeatDistribution heatDistribution)
        {
            // Checked before InitializeComponent, so a null argument fails before any UI is built.
            if (heatDistribution == null)
            {
                throw new ArgumentNullException("heatDistribution");
            }

            InitializeComponent();
            Title = string.Format(IoC.LanguageIsEnglish ? "{0} - {1} day(s)" : "{0} - {1} дней", heatDistribution.DisplayName, heatDistribution.DurationInDays);
            HeatDistribution = heatDistribution;

            // restore window size
            ErrorHandler.TryReadSettings(() =>
            {
                Settings settings = Settings.Default;
                Width = settings.RockHeatDistributionFormWidth;
                Height = settings.RockHeatDistributionFormHeight;
            });

            // set up gradient control
            _gradientControl.MaxGradientValue = IoC.UnitDisplayValue(AirTemperatureQuantity.IdValue, HeatDistribution.MaxGradientTemperature, true).Value;
            _gradientControl.MinGradientValue = IoC.UnitDisplayValue(AirTemperatureQuantity.IdValue, HeatDistribution.MinGradientTemperature, true).Value;
            _gradientControl.UnitOfMeasure = IoC.UnitStr(AirTemperatureQuantity.IdValue);
            _gradientControl.DigitsAfterComma = IoC.DigitsAfterComma(AirTemperatureQuantity.IdValue);
            // Called after all four properties are set, so the control redraws once with a
            // consistent range and unit.
            _gradientControl.Refresh();
        }

        public void Update()
        {
            UpdateWallTemperatureChart();
            UpdateAirTemperatureChart();
            UpdateRockTemperatureGradient(HeatDistribution, HeatDistribution.RockTemperature, _gRockTemperature);
            UpdateAirTemperatureGradient();
        }

        private void UpdateWallTemperatureChart()
        {
            const string pattern = "Wall Temperature, {0}";
            const string patternRussian = "T стенок, {0}";
            // Replaces the axis title with the current unit text. First() throws if the chart has
            // no VerticalAxisTitle child.
            _cpWallTChart.Children.OfType<VerticalAxisTitle>().First().Content = new TextBlock
            {
                Text = string.Format(IoC.LanguageIsEnglish ? pattern : patternRussian, IoC.UnitStr(AirTemperatureQuantity.IdValue)),
                FontSize = 10
            };

            float[,] rockTemperature = HeatDistribution.RockTemperature;

            // The old graphs are captured before the new one is added and are removed only
            // afterwards, so the removal loop never touches the freshly added graph.
            List<LineGraph> existingLineGraphs = _cpWallTChart.Children.OfType<LineGraph>().ToList();

            List<Point> pointCollection = new List<Point>();
            int airStepsCount = rockTemperature.GetLength(0);
            int pointsCount = rockTemperature.GetLength(1);
            // At least two steps are needed because x divides by airStepsCount - 1. Otherwise an
            // empty source is still added, leaving the chart with no line.
            if (airStepsCount > 1 && pointsCount > 0)
            {
                for (int i = 0; i < airStepsCount; i++)
                {
                    // Maps step i onto 0..1, then scales it to percent. For example, five steps
                    // give x values of 0, 25, 50, 75 and 100.
                    double x = (double)i / (airStepsCount - 1);
                    // Column 0 is the layer that starts at RibRadius in
                    // UpdateRockTemperatureGradient, so the chart plots only that innermost layer
                    // for each step.
                    float y = rockTemperature[i, 0];
                    pointCollection.Add(new Point(x * 100, IoC.UnitDisplayValue(AirTemperatureQuantity.IdValue, y, true).Value));
                }
            }

            Color rockLineColor = StandardColors.DesignerRed;
            _cpWallTChart.AddLineGraph(new RawDataSource(pointCollection), rockLineColor, 2);

            // remove existing
            foreach (LineGraph line in existingLineGraphs)
            {
                _cpWallTChart.Children.Remove(line);
            }
        }

        private void UpdateAirTemperatureChart()
        {
            string patternEnglish = "Air Temperature, {0}";
            string patternRussian = "T воздуха, {0}";

            _cpAirTChart.Children.OfType<VerticalAxisTitle>().First().Content = new TextBlock
            {
                Text = string.Format(IoC.LanguageIsEnglish ? patternEnglish : patternRussian, IoC.UnitStr(AirTemperatureQuantity.IdValue)),
                FontSize = 10
            };
            float[] airTemperature = HeatDistribution.AirTemperature;

            List<LineGraph> existingLineGraphs = _cpAirTChart.Children.OfType<LineGraph>().ToList();

            List<Point> pointCollection = new List<Point>();
            // For a one-dimensional array, GetLength(0) equals its Length.
            int stepsCount = airTemperature.GetLength(0);
            // Needs two or more values for the same divide-by-(stepsCount - 1) reason as the wall
            // chart.
            if (stepsCount > 1)
            {
                for (int i = 0; i < stepsCount; i++)
                {
                    double x = (double)i / (stepsCount - 1);
                    float y = airTemperature[i];
                    pointCollection.Add(new Point(x * 100, IoC.UnitDisplayValue(AirTemperatureQuantity.IdValue, y, true).Value));
                }
            }

            Color rockLineColor = StandardColors.DesignerBlue;
            _cpAirTChart.AddLineGraph(new RawDataSource(pointCollection), rockLineColor, 2);

            // remove existing
            foreach (LineGraph line in existingLineGraphs)
            {
                _cpAirTChart.Children.Remove(line);
            }
        }

        /// <summary>
        /// Static and public, so a grid elsewhere can be filled from the same data. Columns are air
        /// steps (the first dimension) and rows are radial layers (the second dimension), with one
        /// stretched rectangle per cell.
        /// </summary>
        public static void UpdateRockTemperatureGradient(RockHeatDistribution heatDistribution, float[,] rockTemperature, Grid gRockTemperature)
        {
            // Children are cleared before the delta check, so a failed check leaves an empty grid
            // rather than stale cells.
            gRockTemperature.Children.Clear();

            int stepsCount = rockTemperature.GetLength(0);
            int pointsCount = rockTemperature.GetLength(1);

            // Returns one radial thickness per layer between RibRadius and
            // HeatLevelingJacketRadius. The length is checked next because row j reads
            // deltaPartRadiuses[j].
            double[] deltaPartRadiuses = RockLayerHeatCalculation.CreatePartRadiusDeltas(pointsCount, heatDistribution.RibRadius, heatDistribution.HeatLevelingJacketRadius);
            if (deltaPartRadiuses == null || deltaPartRadiuses.Length != pointsCount)
            {
                return;
            }

            // adjust rows for radius
            gRockTemperature.RowDefinitions.Clear();
            for (int j = 0; j < pointsCount; j++)
            {
                gRockTemperature.RowDefinitions.Add(new RowDefinition());
            }

            // add rectangles
            gRockTemperature.ColumnDefinitions.Clear();
            for (int i = 0; i < stepsCount; i++)
            {
                gRockTemperature.ColumnDefinitions.Add(new ColumnDefinition());
            }

            double gradientMax = heatDistribution.MaxGradientTemperature;
            double gradientMin = heatDistribution.MinGradientTemperature;
            for (int i = 0; i < stepsCount; i++)
            {
                // Reset for every column, then advanced by each layer's delta, so R in the tooltip
                // is the inner radius of layer j. For example, a RibRadius of 2 with deltas of 0.5
                // and 1 gives R values of 2 and 2.5.
                double partRadius = heatDistribution.RibRadius;
                for (int j = 0; j < pointsCount; j++)
                {
                    float temperature = rockTemperature[i, j];
                    // The colour is chosen from where the temperature falls between the
                    // distribution's current gradient bounds, so changing those bounds recolours
                    // the cells without changing their data.
                    SolidColorBrush valueBrush = IoC.RenderCache.SolidColorBrush(RibColorTemplate.ValueColor(temperature, gradientMax, gradientMin, 0), 1.0);
                    string strTemperature = string.Format("{0} {1}", IoC.UnitDisplayValueStr(AirTemperatureQuantity.IdValue, temperature, true), IoC.UnitStr(AirTemperatureQuantity.IdValue));
                    string strPartLength = string.Format("{0} {1}", IoC.UnitDisplayValue(RibPerimeterQuantity.IdValue, deltaPartRadiuses[j], true), IoC.UnitStr(RibPerimeterQuantity.IdValue));
                    string strPartRadius = string.Format("{0} {1}", IoC.UnitDisplayValue(RibPerimeterQuantity.IdValue, partRadius, true), IoC.UnitStr(RibPerimeterQuantity.IdValue));
                    string stringPattern = IoC.LanguageIsEnglish ? "Rock T = {0}, R = {1}, ΔR = {2}, L = {3} %" : "T породы = {0}, R = {1}, ΔR = {2}, L = {3} %";
                    Rectangle rectangle = new Rectangle
                    {
                        Fill = valueBrush,
                        StrokeThickness = 0.25,
                        Stroke = IoC.RenderCache.SolidColorBrush(Colors.Black, 1.0),
                        VerticalAlignment = VerticalAlignment.Stretch,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        ToolTip = string.Format(stringPattern, strTemperature, strPartRadius, strPartLength, Math.Round(i * 100.0 / stepsCount, 0))
                    };
                    rectangle.SetValue(Grid.ColumnProperty, i);
                    rectangle.SetValue(Grid.RowProperty, j);
                    // Keeps each tooltip open for 120000 ms (two minutes) instead of the shorter
                    // default.
                    rectangle.SetValue(ToolTipService.ShowDurationProperty, 120000);
                    gRockTemperature.Children.Add(rectangle);

                    partRadius += deltaPartRadiuses[j];
                }
            }
        }

        private void UpdateAirTemperatureGradient()
        {
            float[] airTemperature = HeatDistribution.AirTemperature;

            _gAirTemperature.Children.Clear();

            // Only column definitions are rebuilt, so every air cell spans the grid's full height.
            int stepsCount = airTemperature.GetLength(0);

            _gAirTemperature.ColumnDefinitions.Clear();
            for (int i = 0; i < stepsCount; i++)
            {
                _gAirTemperature.ColumnDefinitions.Add(new ColumnDefinition());
            }

            double gradientMax = HeatDistribution.MaxGradientTemperature;
            double gradientMin = HeatDistribution.MinGradientTemperature;
            for (int i = 0; i < stepsCount; i++)
            {
                // Rounded to one decimal, and this rounded value drives both the colour and the
                // tooltip. It is shown without unit conversion and with a fixed ℃ sign, unlike the
                // rock grid, which uses UnitDisplayValueStr and UnitStr.
                double strTemperature = Math.Round(airTemperature[i], 1);
                SolidColorBrush valueBrush = IoC.RenderCache.SolidColorBrush(RibColorTemplate.ValueColor(strTemperature, gradientMax, gradientMin, 0), 1.0);
                const string pattern = "Air T = {0}, ℃, L={1} %";
                const string patternRussian = "T воздуха = {0} ℃, L={1} %";
                Rectangle rectangle = new Rectangle
                {
                    Fill = valueBrush,
                    StrokeThickness = 0.25,
                    Stroke = IoC.RenderCache.SolidColorBrush(Colors.Black, 1.0),
                    VerticalAlignment = VerticalAlignment.Stretch,
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    ToolTip = string.Format(IoC.LanguageIsEnglish ? pattern : patternRussian, strTemperature, Math.Round(i * 100.0 / stepsCount, 0))
                };
                rectangle.SetValue(Grid.ColumnProperty, i);
                rectangle.SetValue(ToolTipService.ShowDurationProperty, 120000);
                _gAirTemperature.Children.Add(rectangle);
            }
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            // Marked handled before Close so the key is not processed further.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void WindowClosing(object sender, CancelEventArgs e)
        {
            // The width and height are persisted through the ErrorHandler wrapper, mirroring the
            // TryReadSettings restore in the constructor.
            ErrorHandler.TrySaveSettings(() =>
            {
                Settings settings = Settings.Default;
                settings.RockHeatDistributionFormWidth = Width;
                settings.RockHeatDistributionFormHeight = Height;
                settings.Save();
            });
        }

        private void CloseButtonClick(object sender, RoutedEventArgs e) => Close();

        private void RockTGradientValueRangeChanged(object sender, EventArgs e)
        {
            // The bounds come back from the control in display units and are converted to internal
            // units before being stored, because the grid colouring compares them with raw
            // internal temperatures.
            HeatDistribution.MaxGradientTemperature = IoC.UnitInternalValue(AirTemperatureQuantity.IdValue, _gradientControl.MaxGradientValue, true).Value;
            HeatDistribution.MinGradientTemperature = IoC.UnitInternalValue(AirTemperatureQuantity.IdValue, _gradientControl.MinGradientValue, true).Value;

            // Only the two grids are redrawn, because the line charts do not depend on the
            // gradient bounds.
            UpdateRockTemperatureGradient(HeatDistribution, HeatDistribution.RockTemperature, _gRockTemperature);
            UpdateAirTemperatureGradient();
        }
    }
}
