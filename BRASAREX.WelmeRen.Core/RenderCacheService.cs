/*
 * Caches WPF drawing objects so that repeated requests with the same parameters return one shared
 * instance instead of building a new one. Each kind of object is stored in nested dictionaries
 * keyed by its parameters. A final list is scanned linearly for the properties that are not keys.
 * Brushes, pens and text geometries are frozen once created, while typefaces and formatted text
 * are stored as built. Pen requests route solid brushes through the brush cache, and geometry
 * lookups hit only when callers pass a FormattedText instance this cache already knows. Entries
 * are never removed, so the caches grow with every distinct request.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Core
{
    public class RenderCacheService : IRenderCacheService
    {
        private static RenderCacheService _default = null;
        /// <summary>
        /// Created on the first read of Default; the private constructor leaves Default as the way
        /// outside code obtains the service.
        /// </summary>
        public static RenderCacheService Default
        {
            get
            {
                return _default ?? (_default = new RenderCacheService());
            }
        }

        /// <summary>
        /// Maps a color, then an opacity, to a frozen brush.
        /// </summary>
        private readonly Dictionary<Color, Dictionary<double, SolidColorBrush>> _solidColorBrushes =
            new Dictionary<Color, Dictionary<double, SolidColorBrush>>();

        /// <summary>
        /// Maps a brush, then a thickness, to pens that differ in dash style and line caps.
        /// </summary>
        private readonly Dictionary<Brush, Dictionary<Double, List<Pen>>> _pens =
            new Dictionary<Brush, Dictionary<Double, List<Pen>>>();

        private readonly Dictionary<String, List<Typeface>> _typefaces =
            new Dictionary<String, List<Typeface>>();

        /// <summary>
        /// Keyed by text, typeface, brush and font size, then holds a list of entries that differ
        /// in maximum size and alignment.
        /// </summary>
        private readonly Dictionary<String, Dictionary<Typeface, Dictionary<Brush, Dictionary<Double, List<FormattedText>>>>> _formattedTexts =
            new Dictionary<String, Dictionary<Typeface, Dictionary<Brush, Dictionary<Double, List<FormattedText>>>>>();

        /// <summary>
        /// Keyed by FormattedText instance, then by origin point.
        /// </summary>
        private readonly Dictionary<FormattedText, Dictionary<Point, Geometry>> _formattedTextGeometries =
            new Dictionary<FormattedText, Dictionary<Point, Geometry>>();

        private RenderCacheService()
        {

        }

        /// <summary>
        /// Opacity is an exact double key, so 0.5 and 0.50000001 produce separate brushes, while
        /// two calls with the same color and 0.5 return the same object.
        /// </summary>
        public SolidColorBrush SolidColorBrush(Color color, Double opacity = 1.0)
        {
            if (!_solidColorBrushes.ContainsKey(color))
            {
                _solidColorBrushes.Add(color, new Dictionary<Double, SolidColorBrush>());
            }
            if (!_solidColorBrushes[color].ContainsKey(opacity))
            {
                SolidColorBrush solidColorBrush = new SolidColorBrush(color) { Opacity = opacity };
                // Freezing makes the shared brush unmodifiable, so no caller can change what other
                // callers draw with.
                solidColorBrush.Freeze();
                _solidColorBrushes[color].Add(opacity, solidColorBrush);
            }

            return _solidColorBrushes[color][opacity];
        }

        /// <summary>
        /// Copies thickness, dash style and caps from oldPen. Its line join and dash cap are not
        /// carried over, because every cached pen uses a round join and a flat dash cap.
        /// </summary>
        public Pen Pen(Pen oldPen, Brush brush)
        {
            return Pen(brush, oldPen.Thickness, oldPen.DashStyle, oldPen.StartLineCap, oldPen.EndLineCap);
        }

        public Pen Pen(Brush brush, Double thickness)
        {
            return Pen(brush, thickness, DashStyles.Solid, PenLineCap.Flat, PenLineCap.Flat);
        }

        public Pen Pen(Brush brush, Double thickness, DashStyle dashStyle)
        {
            return Pen(brush, thickness, dashStyle, PenLineCap.Flat, PenLineCap.Flat);
        }

        public Pen Pen(Brush brush, Double thickness, PenLineCap startLineCap, PenLineCap endLineCap)
        {
            return Pen(brush, thickness, DashStyles.Solid, startLineCap, endLineCap);
        }

        public Pen Pen(Brush brush, Double thickness, DashStyle dashStyle, PenLineCap startLineCap, PenLineCap endLineCap)
        {
            // A solid brush is swapped for the cached brush of the same color and opacity, so
            // separate brush instances of one color share a single pen entry.
            SolidColorBrush solidColorBrush = brush as SolidColorBrush;
            if (solidColorBrush != null)
            {
                brush = SolidColorBrush(solidColorBrush.Color, brush.Opacity);
            }

            if (!_pens.ContainsKey(brush))
            {
                _pens.Add(brush, new Dictionary<Double, List<Pen>>());
            }

            if (!_pens[brush].ContainsKey(thickness))
            {
                _pens[brush].Add(thickness, new List<Pen>());
            }

            List<Pen> pens = _pens[brush][thickness];
            // Dashes are compared element by element and the offset exactly, and both caps must
            // also be equal. For example, two solid pens that differ only in end cap sit side by
            // side in one list.
            for (int i = 0, len = pens.Count; i < len; i++)
            {
                Pen p = pens[i];
                if (p.DashStyle.Dashes.SequenceEqual(dashStyle.Dashes))
                {
                    if (p.DashStyle.Offset.CompareTo(dashStyle.Offset) == 0 &&
                        p.StartLineCap == startLineCap &&
                        p.EndLineCap == endLineCap)
                    {
                        return p;
                    }
                }
            }

            Pen newPen = new Pen(brush, thickness)
            {
                DashStyle = dashStyle,
                DashCap = PenLineCap.Flat,
                StartLineCap = startLineCap,
                EndLineCap = endLineCap,
                LineJoin = PenLineJoin.Round
            };
            _pens[brush][thickness].Add(newPen);
            // Frozen after being stored, so the cached pen cannot be changed by callers.
            newPen.Freeze();

            return newPen;
        }

        /// <summary>
        /// A null fontFamily throws, while any other name, even one with no installed font, gets
        /// its own list.
        /// </summary>
        public Typeface Typeface(String fontFamily, Boolean fontIsItalic = false, Boolean fontIsBold = false)
        {
            if (fontFamily == null)
            {
                throw new ArgumentNullException("fontFamily");
            }

            if (!_typefaces.ContainsKey(fontFamily))
            {
                _typefaces.Add(fontFamily, new List<Typeface>());
            }

            List<Typeface> typefaces = _typefaces[fontFamily];
            for (int i = 0, len = typefaces.Count; i < len; i++)
            {
                Typeface t = typefaces[i];
                // The four tests require boldness and italics to match exactly. With fontIsBold
                // false, a Bold typeface fails the second test; with fontIsBold true, a non-bold
                // one fails the first.
                if (!fontIsBold || (t.Weight == FontWeights.Bold))
                {
                    if (fontIsBold || (t.Weight != FontWeights.Bold))
                    {
                        if (!fontIsItalic || (t.Style == FontStyles.Italic))
                        {
                            if (fontIsItalic || (t.Style != FontStyles.Italic))
                            {
                                return t;
                            }
                        }
                    }
                }
            }

            // Stretch is always normal, so only family, italics and boldness tell cached typefaces
            // apart.
            Typeface newTypeface = new Typeface(new FontFamily(fontFamily),
                                                fontIsItalic ? FontStyles.Italic : FontStyles.Normal,
                                                fontIsBold ? FontWeights.Bold : FontWeights.Normal,
                                                FontStretches.Normal);
            _typefaces[fontFamily].Add(newTypeface);

            return newTypeface;
        }

        public FormattedText FormattedText(String text, Typeface typeface, Double fontSize,
                                            Brush textBrush, Double maxTextWidth = 0, Double maxTextHeight = Double.MaxValue,
                                            TextAlignment horizontalAlignment = TextAlignment.Left)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            if (!_formattedTexts.ContainsKey(text))
            {
                _formattedTexts.Add(text, new Dictionary<Typeface, Dictionary<Brush, Dictionary<Double, List<FormattedText>>>>());
            }
            if (!_formattedTexts[text].ContainsKey(typeface))
            {
                _formattedTexts[text].Add(typeface, new Dictionary<Brush, Dictionary<Double, List<FormattedText>>>());
            }
            if (!_formattedTexts[text][typeface].ContainsKey(textBrush))
            {
                _formattedTexts[text][typeface].Add(textBrush, new Dictionary<Double, List<FormattedText>>());
            }
            if (!_formattedTexts[text][typeface][textBrush].ContainsKey(fontSize))
            {
                _formattedTexts[text][typeface][textBrush].Add(fontSize, new List<FormattedText>());
            }

            List<FormattedText> ftexts = _formattedTexts[text][typeface][textBrush][fontSize];
            int len = ftexts.Count;
            // Limits are clamped before matching so that stored and requested values agree; for
            // example, a width of -5 becomes 0 and a height of 0.2 becomes 1.
            maxTextWidth = Math.Max(0, maxTextWidth);
            maxTextHeight = Math.Max(1, maxTextHeight);
            for (int i = 0; i < len; i++)
            {
                FormattedText ft = ftexts[i];
                // Matches within Double.Epsilon, so the default maximum height of Double.MaxValue
                // matches itself.
                if (Math.Abs(ft.MaxTextWidth - maxTextWidth) <= Double.Epsilon &&
                    Math.Abs(ft.MaxTextHeight - maxTextHeight) <= Double.Epsilon &&
                    ft.TextAlignment == horizontalAlignment)
                {
                    return ft;
                }
            }

            // Built with the current culture and left-to-right flow, neither of which is part of
            // the key. The instance is not frozen and is shared with every later caller asking for
            // the same parameters.
            FormattedText newText = new FormattedText(text, System.Globalization.CultureInfo.CurrentCulture,
                                                    FlowDirection.LeftToRight, typeface, fontSize, textBrush)
            {
                MaxTextWidth = maxTextWidth,
                MaxTextHeight = maxTextHeight,
                TextAlignment = horizontalAlignment
            };
            _formattedTexts[text][typeface][textBrush][fontSize].Add(newText);

            return newText;
        }

        public Geometry FormattedTextGeometry(FormattedText text, Point origin)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }

            // Hits only for the same FormattedText instance, so texts obtained from FormattedText
            // above share geometries across calls.
            if (!_formattedTextGeometries.ContainsKey(text))
            {
                _formattedTextGeometries.Add(text, new Dictionary<Point, Geometry>());
            }
            if (!_formattedTextGeometries[text].ContainsKey(origin))
            {
                // Built once per text and origin; for example, origins (0,0) and (10,0) produce
                // two separate frozen entries.
                Geometry geometry = text.BuildGeometry(origin);
                geometry.Freeze();
                _formattedTextGeometries[text].Add(origin, geometry);
            }

            return _formattedTextGeometries[text][origin];
        }
    }
}
