// Stand-in for DynamicDataDisplay's ChartPlotter (outside charting library): a chart whose plot
// area shows its line and marker graphs scaled to the bounds of their data, with a frame, grid
// lines, tick values, axis titles and a legend. No panning or zooming.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;

[assembly: XmlnsDefinition("http://research.microsoft.com/DynamicDataDisplay/1.0", "Microsoft.Research.DynamicDataDisplay")]

namespace Microsoft.Research.DynamicDataDisplay
{
    public class ChartPlotter : Plotter
    {
        private readonly Grid _layout = new Grid();
        private readonly Grid _area = new Grid { Margin = new Thickness(56, 8, 12, 24) };
        private readonly AxesGraph _axes;
        private readonly StackPanel _legend = new StackPanel
        {
            HorizontalAlignment = HorizontalAlignment.Right,
            VerticalAlignment = VerticalAlignment.Top,
            Margin = new Thickness(8),
            Background = Brushes.White
        };

        public ChartPlotter()
        {
            _axes = new AxesGraph(this);
            _layout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            _layout.ColumnDefinitions.Add(new ColumnDefinition());
            _layout.RowDefinitions.Add(new RowDefinition());
            _layout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            _layout.SetBinding(Panel.BackgroundProperty, new Binding(nameof(Background)) { Source = this });
            Grid.SetColumn(_area, 1);
            Background = Brushes.White;
            Content = _layout;
            OnChildrenChanged();
        }

        public Visibility LegendVisibility
        {
            get => _legend.Visibility;
            set => _legend.Visibility = value;
        }

        /// <summary>
        /// The data rectangle shown in the plot area.
        /// </summary>
        internal Rect Visible { get; private set; } = new Rect(0, 0, 1, 1);

        public LineGraph AddLineGraph(IPointDataSource pointSource, Color color, double thickness, string description = null)
        {
            var pen = new Pen(new SolidColorBrush(color), thickness);
            pen.Freeze();
            return AddLineGraph(pointSource, pen, new PenDescription(description ?? string.Empty));
        }

        public LineGraph AddLineGraph(IPointDataSource pointSource, Pen linePen, PenDescription description)
        {
            var line = new LineGraph(pointSource, linePen, description);
            Children.Add(line);
            return line;
        }

        /// <summary>
        /// Adds the line and, over it, the marker at each of its points.
        /// </summary>
        public LineGraph AddLineGraph(IPointDataSource pointSource, Pen linePen, ElementPointMarker marker, PenDescription description)
        {
            var line = AddLineGraph(pointSource, linePen, description);
            Children.Add(new ElementMarkerPointsGraph(pointSource, marker));
            return line;
        }

        /// <summary>
        /// As above, plus labelMarker at each point of labelSource; the line is laid at lineZIndex
        /// (below its markers).
        /// </summary>
        public LineGraph AddLineGraph(IPointDataSource pointSource, Pen linePen, ElementPointMarker marker,
            IPointDataSource labelSource, ElementPointMarker labelMarker, PenDescription description, double lineZIndex)
        {
            var line = AddLineGraph(pointSource, linePen, marker, description);
            Panel.SetZIndex(line, (int)lineZIndex);
            Children.Add(new ElementMarkerPointsGraph(labelSource, labelMarker));
            return line;
        }

        /// <summary>
        /// Sets Visible to the bounds of all graphs' points, with a 5 % margin.
        /// </summary>
        public void FitToView()
        {
            // Visible has no public setter and is set only by this method, which runs on every
            // change of children. In DynamicDataDisplay the shown rectangle is Viewport.Visible,
            // which callers can set.
            var points = Children.OfType<LineGraph>().Select(g => g.DataSource)
                .Concat(Children.OfType<ElementMarkerPointsGraph>().Select(g => g.DataSource))
                .SelectMany(s => s.GetPoints())
                .Where(p => double.IsFinite(p.X) && double.IsFinite(p.Y))
                .ToList();
            var bounds = new Rect(0, 0, 1, 1);
            if (points.Count > 0)
            {
                var left = points.Min(p => p.X);
                var bottom = points.Min(p => p.Y);
                var width = points.Max(p => p.X) - left;
                var height = points.Max(p => p.Y) - bottom;
                if (width == 0)
                {
                    left -= 0.5;
                    width = 1;
                }
                if (height == 0)
                {
                    bottom -= 0.5;
                    height = 1;
                }
                bounds = new Rect(left - width * 0.05, bottom - height * 0.05, width * 1.1, height * 1.1);
            }
            Visible = bounds;
            foreach (UIElement element in _area.Children)
            {
                element.InvalidateArrange();
                element.InvalidateVisual();
            }
        }

        /// <summary>
        /// Data point to plot area pixels (Y grows upwards in data, downwards on screen).
        /// </summary>
        internal Point ToScreen(Point point, Size size) => new Point(
            (point.X - Visible.X) / Visible.Width * size.Width,
            (Visible.Bottom - point.Y) / Visible.Height * size.Height);

        protected override void OnChildrenChanged()
        {
            _area.Children.Clear();
            _layout.Children.Clear();
            _area.Children.Add(_axes);
            _layout.Children.Add(_area);
            _legend.Children.Clear();
            foreach (var child in Children)
            {
                switch (child)
                {
                    case HorizontalAxisTitle title:
                        Grid.SetColumn(title, 1);
                        Grid.SetRow(title, 1);
                        _layout.Children.Add(title);
                        break;
                    case VerticalAxisTitle title:
                        _layout.Children.Add(title);
                        break;
                    case LineGraph line:
                        line.Plotter = this;
                        _area.Children.Add(line);
                        if (line.LinePen != null && !string.IsNullOrEmpty(line.Description?.Brief))
                            _legend.Children.Add(LegendEntry(line));
                        break;
                    case ElementMarkerPointsGraph markers:
                        markers.Plotter = this;
                        _area.Children.Add(markers);
                        break;
                    default:
                        _area.Children.Add(child);
                        break;
                }
            }
            _area.Children.Add(_legend);
            FitToView();
        }

        private static UIElement LegendEntry(LineGraph line)
        {
            var entry = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(4, 2, 4, 2) };
            entry.Children.Add(new Rectangle
            {
                Width = 16,
                Height = Math.Max(1, line.LinePen.Thickness),
                Fill = line.LinePen.Brush,
                Margin = new Thickness(0, 0, 4, 0)
            });
            entry.Children.Add(new TextBlock { Text = line.Description.Brief });
            return entry;
        }

        /// <summary>
        /// Frame, grid lines and tick values of the plot area.
        /// </summary>
        private sealed class AxesGraph : FrameworkElement
        {
            private static readonly Pen FramePen = Frozen(new Pen(Brushes.Gray, 1));
            private static readonly Pen GridPen = Frozen(new Pen(Brushes.Gainsboro, 1));
            private readonly ChartPlotter _plotter;

            public AxesGraph(ChartPlotter plotter)
            {
                _plotter = plotter;
            }

            protected override void OnRender(DrawingContext drawingContext)
            {
                var size = RenderSize;
                var visible = _plotter.Visible;
                foreach (var x in Ticks(visible.Left, visible.Right))
                {
                    var screenX = _plotter.ToScreen(new Point(x, visible.Top), size).X;
                    drawingContext.DrawLine(GridPen, new Point(screenX, 0), new Point(screenX, size.Height));
                    var text = Text(x);
                    drawingContext.DrawText(text, new Point(screenX - text.Width / 2, size.Height + 2));
                }
                foreach (var y in Ticks(visible.Top, visible.Bottom))
                {
                    var screenY = _plotter.ToScreen(new Point(visible.Left, y), size).Y;
                    drawingContext.DrawLine(GridPen, new Point(0, screenY), new Point(size.Width, screenY));
                    var text = Text(y);
                    drawingContext.DrawText(text, new Point(-text.Width - 4, screenY - text.Height / 2));
                }
                drawingContext.DrawRectangle(null, FramePen, new Rect(size));
            }

            /// <summary>
            /// Round values between min and max, 1, 2 or 5 times a power of ten apart (4 to 10 of them).
            /// </summary>
            private static IEnumerable<double> Ticks(double min, double max)
            {
                var power = Math.Pow(10, Math.Floor(Math.Log10((max - min) / 10)));
                var step = new[] { 1, 2, 5 }.Select(m => m * power).FirstOrDefault(s => (max - min) / s <= 10, 10 * power);
                for (var i = Math.Ceiling(min / step); i * step <= max; i++)
                    yield return i * step;
            }

            private FormattedText Text(double value) => new FormattedText(
                value.ToString("G6", CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface(SystemFonts.MessageFontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal),
                10, Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);

            private static Pen Frozen(Pen pen)
            {
                pen.Freeze();
                return pen;
            }
        }
    }
}
