/*
 * Shows a document's picture on the schema. Initialize reads the document through its data
 * provider into a bitmap. The image is drawn at Location in a rectangle whose size is the pixel
 * size times Scale. Setting ActualWidth or ActualHeight changes only Scale, so the other side
 * follows and the proportions are kept. Hit tests and drawing all use the same Perimeter
 * rectangle.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
    /// <summary>
    /// Фоновое изображение схемы из документа поставщика данных; размеры меняются масштабом,
    /// с сохранением пропорций.
    /// </summary>
    public class BackgroundImage : VisualObject, IBackgroundImage
    {
        private Document _document;
        private BitmapImage _image;

        public void Initialize(Document document)
        {
            _document = document ?? throw new ArgumentNullException(nameof(document));
            document.DataProvider.ReadDocument(document.Id, stream =>
            {
                var image = new BitmapImage();
                image.BeginInit();
                // OnLoad decodes the whole picture during EndInit, so the bitmap no longer needs
                // the stream after the callback returns.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                // Freezing makes the bitmap immutable, which lets WPF share it across threads.
                image.Freeze();
                _image = image;
            });
        }

        public Document Document() => _document;

        public Point Location { get; set; }

        public double Scale { get; private set; } = 1;

        public double ActualWidth
        {
            // Before a picture has been loaded, both sizes read as zero.
            get => (_image?.PixelWidth ?? 0) * Scale;
            set
            {
                if (_image != null && _image.PixelWidth > 0)
                    Scale = value / _image.PixelWidth;
            }
        }

        public double ActualHeight
        {
            get => (_image?.PixelHeight ?? 0) * Scale;
            set
            {
                if (_image != null && _image.PixelHeight > 0)
                    Scale = value / _image.PixelHeight;
            }
        }

        /// <summary>
        /// Сдвигает изображение на delta
        /// </summary>
        public void Move(Vector delta, Point mouseLocation)
        {
            Location += delta;
        }

        public override Rect Perimeter() => new Rect(Location, new Size(ActualWidth, ActualHeight));

        public override bool IsInside(Rect rect, bool isFullyInside = false) =>
            isFullyInside ? rect.Contains(Perimeter()) : rect.IntersectsWith(Perimeter());

        public override void Render(DrawingContext ctx)
        {
            if (_image == null)
                return;
            ctx.DrawImage(_image, Perimeter());
            if (IsSelected)
                ctx.DrawRectangle(RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6), null, Perimeter());
        }
    }
}
