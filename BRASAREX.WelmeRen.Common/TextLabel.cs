/*
 * Draws a text string inside a light-yellow box with a black border, placed so that Location is
 * the midpoint of the box's bottom edge. The constructor validates its input and, when
 * IoC.RenderCache exists, builds the formatted text and its geometry once. Perimeter, IsInside and
 * Render all derive the same box from that cached text.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    public class TextLabel : VisualObject
    {
        private FormattedText _formattedText;
        private Geometry _textGeometry;

        public override double ZOrderIndex => 5d;

        public bool IsShow { get; set; } = true;

        public TextLabel(string text, double fontSize = 12d)
        {
            // The size is checked before anything is assigned, so zero or a negative size never
            // reaches the text cache.
            if (fontSize <= 0d)
                throw new ArgumentOutOfRangeException("fontSize");
            Text = text ?? throw new ArgumentNullException("text");
            FontSize = fontSize;
            Initialize();
        }
        private void Initialize()
        {
            // When there is no render cache, the formatted text stays null and TextBorderRect
            // falls back to a 6 by 6 box.
            if (IoC.RenderCache == null)
                return;
            Font = IoC.RenderCache.Typeface("Aria");
            _formattedText = RenderCache.FormattedText(Text, Font, FontSize, Brushes.Black);
            // The (3,3) origin matches the 3-unit padding that TextBorderRect adds on each side.
            _textGeometry = RenderCache.FormattedTextGeometry(_formattedText, new Point(3d, 3d));
        }

        private Typeface Font { get; set; }
        public double FontSize { get; private set; }
        public string Text { get; private set; }
        public Point Location { get; set; }

        private Rect TextBorderRect()
        {
            // The box is the text size plus 3 units of padding on every side, at the origin: text
            // 40×16 gives a 46×22 box.
            return new Rect(0d, 0d, (_formattedText?.Width ?? 0) + 6, (_formattedText?.Height ?? 0) + 6);
        }

        public override Rect Perimeter()
        {
            var location = Location;
            var textRect = TextBorderRect();
            // Moves the box left by half its width and up by its full height: Location (100,50)
            // with a 46×22 box gives a top-left corner of (77,28).
            textRect.Location = new Point(location.X - textRect.Width / 2d, location.Y - textRect.Height);
            return textRect;
        }
        public override bool IsInside(Rect rect, bool isFullyInside = false)
        {
            var location = Location;
            var textRect = TextBorderRect();
            textRect.Location = new Point(location.X - textRect.Width / 2d, location.Y - textRect.Height);

            // With isFullyInside the whole box must lie inside the rectangle; otherwise any
            // overlap counts.
            if (isFullyInside)
                return rect.Contains(textRect);
            else
                return rect.IntersectsWith(textRect);
        }
        public override void Render(DrawingContext ctx)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");

            if (RenderCache == null)
                return;

            if (!IsShow)
                return;

            var location = Location;
            var textRect = TextBorderRect();

            // Uses the same offset as Perimeter, applied as a transform so the box and the glyphs
            // can be drawn at their origin-based coordinates. Freezing the transform makes it
            // immutable before it is pushed.
            var translation = new TranslateTransform(location.X - textRect.Width / 2d, location.Y - textRect.Height);
            translation.Freeze();
            ctx.PushTransform(translation);

            Pen border = RenderCache.Pen(Brushes.Black);
            ctx.DrawRectangle(RenderCache.SolidColorBrush(Colors.LightYellow), border, textRect);
            ctx.DrawGeometry(Brushes.Black, null, _textGeometry);

            // This Pop balances the single PushTransform above.
            ctx.Pop();
        }
    }
}
