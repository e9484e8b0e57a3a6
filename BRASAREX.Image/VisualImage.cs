/*
 * Node template that draws an image file on the scheme. Its size comes from the parent node's
 * width and computed height. OnRender draws a white box with crossed diagonals, paints the bitmap
 * over it when one loads, then adds the selection overlay and the three handles used by
 * ImageResizeHandler. UpdateImageSource loads the bitmap from the node's document and, on
 * undecodable data, records the file in shared corrupted-file sets after asking the user once.
 * Enlarge and Reduce scale by 5% per step.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Shell.Services.Backgrounds;

namespace BRASAREX.Image
{
	public class VisualImage : NodeTemplateBase
	{
		/// <summary>
		/// Radius of the drawn handles, also used as the hit distance by the resize handler.
		/// </summary>
		public const double ResizePointRadius = 3;
		public const int CodeValue = 1008;

		public override int Code
		{
			get { return CodeValue; }
		}

		public bool IsInitialized { get; private set; }

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Image" : "Изображение"; }
		}

		public override string Description
		{
			get {
				return IoC.LanguageIsEnglish ? 
					"An image can display the content of a media file. Click at a place where the top-left corner should be in order to add a new image." : 
					"Изображение рисует на схеме картинку из файла. Для добавления изображения щелкните в том месте, где будет находиться его левый верхний угол.";
			}
		}

		/// <summary>
		/// Returns a blank template; no loaded bitmap is carried over.
		/// </summary>
		public override INodeTemplate Copy()
		{
			return new VisualImage();
		}

		public override double OrderIndex
		{
			get { return 10; }
		}

		public override ImageSource Icon
		{
			get { return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/background_32.xaml"); }
		}

		public override Rect Perimeter()
		{
			var width = ParentNode.Width();
			var height = ParentNode.CalculateHeight();
			return new Rect(0.0, 0.0, width, height);
		}

		public override Guid? DisplayModeId
		{
			get { return DisplayImageMode.ModeId; }
		}

		public override bool IsVisible
		{
			get { return IoC.Scene.HasDisplayModeEnabled(DisplayImageMode.ModeId); }
		}

		public override void OnRender(DrawingContext ctx)
		{
			if (ParentNode == null)
				return;
			if (!IsVisible)
				return;

			var perimeter = Perimeter();
			var pen = IoC.RenderCache.Pen(Brushes.Black, 1, DashStyles.Solid, PenLineCap.Round, PenLineCap.Round);

			// The crossed box stays visible as a placeholder when no bitmap can be decoded.
			ctx.DrawRectangle(Brushes.White, pen, perimeter);

			ctx.DrawLine(pen, perimeter.TopLeft, perimeter.BottomRight);
			ctx.DrawLine(pen, perimeter.TopRight, perimeter.BottomLeft);

			RenderImage(ctx, perimeter);

			if (ParentNode.IsSelected) {
				ctx.DrawRectangle(RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6), null, perimeter);
				var brush = RenderCache.SolidColorBrush(StandardColors.DesignerBlue);
				ctx.DrawEllipse(brush, null, perimeter.TopRight, ResizePointRadius, ResizePointRadius);
				ctx.DrawEllipse(brush, null, perimeter.BottomLeft, ResizePointRadius, ResizePointRadius);
				ctx.DrawEllipse(brush, null, perimeter.BottomRight, ResizePointRadius, ResizePointRadius);
			}
		}

		public BitmapImage ImageSource { get; private set; }

		private void RenderImage(DrawingContext ctx, Rect perimeter)
		{
			// While no bitmap is held, every render attempts a new read.
			if (ImageSource == null)
				this.UpdateImageSource();
			if(!IsInitialized)
				return;

			if (ImageSource != null) {
				CleanDrawArea(ctx, perimeter);
				ctx.DrawImage(this.ImageSource, perimeter);
			}
		}

		private void CleanDrawArea(DrawingContext ctx, Rect perimeter)
		{
			// The clearing rectangle starts one handle radius above and left of the perimeter and
			// is stroked with a white pen of that width, hiding the placeholder lines under the
			// bitmap.
			var cleanArea = new Rect(new Point(perimeter.Location.X - VisualImage.ResizePointRadius, perimeter.Location.Y - VisualImage.ResizePointRadius), new Size(perimeter.Width + VisualImage.ResizePointRadius, perimeter.Height + VisualImage.ResizePointRadius));
			var pen = IoC.RenderCache.Pen(Brushes.White, VisualImage.ResizePointRadius, DashStyles.Solid, PenLineCap.Round, PenLineCap.Round);
			ctx.DrawRectangle(Brushes.White, pen, cleanArea);
		}

		internal void UpdateImageSource()
		{
			string fileId = ParentNode.DocumentId;
			if (String.IsNullOrEmpty(fileId))
				return;
			IoC.Shell.DataProvider.ReadDocument(fileId, stream => {
				try {
					this.ImageSource = new BitmapImage();
					this.ImageSource.BeginInit();
					// OnLoad reads the whole stream during EndInit, so the bitmap no longer
					// depends on the stream, and Freeze makes it immutable and usable from other
					// threads.
					this.ImageSource.CacheOption = BitmapCacheOption.OnLoad;
					this.ImageSource.StreamSource = stream;
					this.ImageSource.EndInit();
					this.ImageSource.Freeze();
					this.IsInitialized = true;
				}
				catch (NotSupportedException) {

					this.ImageSource = null;
					// A file already awaiting an answer, queued for deletion or accepted as
					// corrupted gets no second prompt and no exception.
					var fileIsAlreadyMarkedAsCorrupted = 
						BackgroundReplaceService.CorruptedBackgroundResponseQueue.Contains(fileId) || 
						BackgroundReplaceService.BackgroundFilesForDeletion.Contains(fileId) ||
						BackgroundReplaceService.CorruptedBackgroundFiles.Contains(fileId);
					if (fileIsAlreadyMarkedAsCorrupted) {
						return;
					}
					// The file stays in the response queue while the prompt is open. It then moves
					// to the deletion set if the user agrees, or to the corrupted set otherwise.
					BackgroundReplaceService.CorruptedBackgroundResponseQueue.Add(fileId);
					if (ShowMessageAboutCorruptedBackgroundFile(fileId)) {
						BackgroundReplaceService.BackgroundFilesForDeletion.Add(fileId);
						BackgroundReplaceService.CorruptedBackgroundResponseQueue.Remove(fileId);
					} else {
						BackgroundReplaceService.CorruptedBackgroundFiles.Add(fileId);
						BackgroundReplaceService.CorruptedBackgroundResponseQueue.Remove(fileId);
					}

					// Thrown from the read callback only after the file has been recorded.
					throw new FileLoadException();
				}

			});
		}

		public override double? ZOrderIndex
		{
			get
			{
				return -100;
			}
		}

		#region IScalable members

		public override bool Enlarge()
		{
			// Each step multiplies by 1.05 before rounding, e.g. width 200 becomes 210.
			ParentNode.SetWidth(Conversions.RoundPixelsToMms(ParentNode.Width() * 1.05));
			ParentNode.SetHeight(Conversions.RoundPixelsToMms(ParentNode.Height() * 1.05));
			return true;
		}

		public override bool Reduce()
		{
			var width = ParentNode.Width();
			// Reduce refuses, returning false, once the width is at or below the one-pixel
			// threshold, or the height is when the ratio is not kept.
			if (width <= Conversions.FromPixelToMm(1))
				return false;
			// With the ratio kept, only the width shrinks and the height follows from it.
			if (ParentNode.KeepAspectRatio())
				ParentNode.SetWidth(Conversions.RoundPixelsToMms(width / 1.05));
			else {
				var height = ParentNode.Height();
				if (height <= Conversions.FromPixelToMm(1))
					return false;
				ParentNode.SetWidth(Conversions.RoundPixelsToMms(width / 1.05));
				ParentNode.SetHeight(Conversions.RoundPixelsToMms(height / 1.05));
			}
			return true;
		}

		#endregion

		public override Point? RotationPoint
		{
			get { return new Point(0, -40); }
		}

		private bool ShowMessageAboutCorruptedBackgroundFile(string fileName) {
			var message = IoC.LanguageIsEnglish ?
				$"A corrupted background image file has been detected\n\"{fileName}\"\nTo exclude repeated messages, it must be removed from the schema.\nConfirm deletion?":
				$"Обнаружен поврежденный файл изображения\n\"{fileName}\"\nДля исключения повторных сообщений его необходимо удалить из схемы.\nПодтвердить удаление?";
			return IoC.MessageBox.ShowAskWarningMessage(message) == MessageBoxResult.Yes;
		}
	}
}
