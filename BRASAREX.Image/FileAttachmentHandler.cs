/*
 * Reloads an image node's bitmap when a file is attached to it. If the bitmap decoded, it takes
 * the node width and aspect ratio from the bitmap, notifies the scene and redraws the node.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Image
{
	internal class FileAttachmentHandler : IFileAttachmentHandler
	{
		public void Attach(INode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");
			if (node.ItemCode != VisualImage.CodeValue)
				return;
			var image = node.Template as VisualImage;
			if (image == null)
				return;

			image.UpdateImageSource();
			if (image.IsInitialized && image.ImageSource != null) { // if it is not corrupted
				node.SetWidth(image.ImageSource.Width);
				node.SetKeepAspectRatio(true);
				// Aspect ratio is width over height, e.g. a 400 by 200 bitmap gives 2.
				node.SetAspectRatio(image.ImageSource.Width/image.ImageSource.Height);
				IoC.Scene.RaiseVisualObjectChanged(node);
				node.Render(false);
			}
		}
	}
}
