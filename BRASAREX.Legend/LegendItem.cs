/*
 * Lays out and draws one legend entry: an icon box on the left and word-wrapped text to its right.
 * Subclasses supply the text, a template and the icon drawing. When the template is an
 * IRibItemTemplate, its perimeter and scale size the icon; otherwise fixed defaults apply.
 * Perimeter gives the entry's size for layout, and Render uses the caller's Left and Top to draw
 * the text, then the icon inside a clip, a move and a scale.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Legend
{
    internal abstract class LegendItem
    {
        protected abstract object Template { get; }
        /// <summary>
        /// Filled on the first read of ParentNode and reused after that.
        /// </summary>
        private INode _parentNode;
        public abstract string Text { get; }
        /// <summary>
        /// Fallback icon size, used when the computed width or height is exactly zero.
        /// </summary>
        private const double DefaultIconWidth = 42;
        private const double DefaultIconHeight = 36;
        private const double IconMargin = 0;
        private const double RightMargin = 0;
        /// <summary>
        /// Word-wrap limit, counted in letters of the words only, not spaces.
        /// </summary>
        private const int MaxTextRowLength = 35;

        protected abstract void RenderIcon(DrawingContext ctx);
        /// <summary>
        /// Legend-wide item scale, read once when the item is built.
        /// </summary>
        private readonly double _itemsScale;

        protected LegendItem(Legend parentLegend)
        {
            if (parentLegend == null) throw new ArgumentNullException("parentLegend");

            ParentLegend = parentLegend;
            // ParentLegend must already be set here, because ParentNode reads it.
            _itemsScale = LegendProperties.ItemsScale(ParentNode);
        }

        public Legend ParentLegend { get; private set; }

        public double? Width { get; set; }
        public double Top { get; set; }
        public double Left { get; set; }

        public int ColumnIndex { get; set; }
        public int RowIndex { get; set; }

        private Rect IconPerimeter()
        {
            var template = Template as IRibItemTemplate;
            return template != null ? template.Perimeter() : new Rect();
        }

        private double IconScale()
        {
            var template = Template as IRibItemTemplate;
            return template != null ? template.Scale : 1;
        }

        private string TextWithWordWrap()
        {
            // Splits on single spaces and adds up word lengths. Once the total passes 35, that
            // word starts a new row and the count goes back to zero. For example, two 20-letter
            // words give 20 and then 40, so the second word goes on a new row.
            string[] words = Text.Trim().Split(' ');

            string result = string.Empty;
            int rowLength = 0;
            foreach (string word in words)
            {
                rowLength += word.Length;

                if (rowLength > MaxTextRowLength)
                {
                    result += "\n";
                    rowLength = 0;
                }
                else if (result != string.Empty)
                    result += " ";

                result += word;
            }

            return result;
        }

        public INode ParentNode
        {
            get
            {
                if (_parentNode == null)
                    _parentNode = ParentLegend.ParentNode;
                return _parentNode;
            }
        }

        private FormattedText ItemFormattedText()
        {
            INode legend = ParentNode;
            var typeface = IoC.RenderCache.Typeface(LegendProperties.ItemFontFamily(legend),
                LegendProperties.ItemFontIsItalic(ParentNode), LegendProperties.ItemFontIsBold(ParentNode));
            return IoC.RenderCache.FormattedText(TextWithWordWrap(), typeface,
                LegendProperties.ItemFontSize(legend), Brushes.Black, 0, double.MaxValue,
                TextAlignment.Left);
        }

        public double IconWidth()
        {
            // An explicit Width takes priority. Otherwise the perimeter width is multiplied by the
            // template scale, the legend scale and 2. A width of 10 at scales 1.5 and 1 gives 30.
            // With no rib template, the empty Rect gives 0, so the default of 42 is used.
            double width = Width ?? IconPerimeter().Width * IconScale() * 2 * _itemsScale + IconMargin;
            return width.CompareTo(0) == 0 ? DefaultIconWidth : width;
        }

        private double IconHeight()
        {
            double height = IconPerimeter().Height * IconScale() * 2 * _itemsScale + IconMargin;
            return height.CompareTo(0) == 0 ? DefaultIconHeight : height;
        }

        public Rect Perimeter()
        {
            if (IoC.RenderCache == null)
            {
                return new Rect();
            }

            FormattedText formattedText = ItemFormattedText();

            double width = IconWidth() + formattedText.Width + RightMargin;
            // Uses the taller of the icon and the text, with a tenth added to the text height.
            double height = Math.Max(IconHeight(), formattedText.Height * 1.1);

            return new Rect(0, 0, width, height);
        }

        private Point ItemTextLocation(FormattedText formattedText)
        {
            // The shorter of text and icon moves down by half the height difference so both share
            // a centre.
            double verticalDelta = formattedText.Height.CompareTo(IconHeight()) > 0
                                       ? 0
                                       : (IconHeight() - formattedText.Height) / 2;

            return new Point(Left + IconWidth(), Top + verticalDelta);
        }

        private Point ItemIconLocation(FormattedText formattedText)
        {
            double verticalDelta = IconHeight().CompareTo(formattedText.Height) > 0
                                       ? 0
                                       : (formattedText.Height - IconHeight()) / 2;

            return new Point(Left, Top + verticalDelta);
        }

        public void Render(DrawingContext ctx)
        {
            // Nothing is drawn without a node, since every font and colour comes from it.
            if (ParentNode == null)
            {
                return;
            }

            FormattedText formattedText = ItemFormattedText();
            Point textLocation = ItemTextLocation(formattedText);

            // Filled with the node's font colour, not the black used for measuring.
            ctx.DrawGeometry(IoC.RenderCache.SolidColorBrush(LegendProperties.ItemFontColor(ParentNode), 1), null,
                             IoC.RenderCache.FormattedTextGeometry(formattedText, textLocation));

            // Clips to the icon box, moves the origin to its centre and scales, so RenderIcon
            // draws around (0,0) in template units.
            ctx.PushClip(new RectangleGeometry { Rect = new Rect(Left + IconMargin, ItemIconLocation(formattedText).Y + IconMargin, IconWidth() - IconMargin, IconHeight() - IconMargin) });
            ctx.PushTransform(new TranslateTransform { X = Left + IconWidth() / 2, Y = ItemIconLocation(formattedText).Y + IconHeight() / 2 });

            var scaleTransform = new ScaleTransform(IconScale()*_itemsScale, IconScale()*_itemsScale);
            scaleTransform.Freeze();
            ctx.PushTransform(scaleTransform);

            RenderIcon(ctx);

            // The three pops undo the pushes in reverse order and must stay balanced with them.
            ctx.Pop(); // scaleTransform
            ctx.Pop(); // TranslateTransform
            ctx.Pop(); // clip
        }
    }
}
