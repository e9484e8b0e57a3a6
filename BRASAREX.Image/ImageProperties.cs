/*
 * Extension methods that keep an image node's size settings in two places. The node's indexer acts
 * as a typed cache, and CustomFields holds invariant-culture strings. Getters read the cache
 * first, then parse the string, then fall back to a default, caching whatever they return. Setters
 * write both places. The Calculate methods combine these values for drawing and hit testing.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Image
{
	public static class ImageProperties
	{
		public const string WidthField = "Image.Width";
		public const string HeightField = "Image.Height";
		public const string KeepAspectRatioField = "Image.KeepAspectRatio";
		public const string AspectRatioField = "Image.AspectRatio";

		// Width

		public static double Width(this INode image)
		{
			if (image == null)
				throw new ArgumentNullException("image");
			if (image[WidthField] != null)
				return (double) image[WidthField];

			// With neither a cached nor a stored value, width defaults to 50 mm converted to
			// pixels; the default is cached but not written to CustomFields.
			var result = Conversions.FromMmToPixel(50);
			var customValue = image.CustomFields[WidthField];
			if (!string.IsNullOrEmpty(customValue))
				result = Double.Parse(customValue, CultureInfo.InvariantCulture);
			image[WidthField] = result;
			return result;
		}

		public static void SetWidth(this INode image, double width)
		{
			if (image == null)
				throw new ArgumentNullException("image");

			// Zero or negative widths are ignored, so a drag past zero leaves the last positive
			// width in place.
			if (width > 0D) {
				image.CustomFields[WidthField] = width.ToString(CultureInfo.InvariantCulture);
				image[WidthField] = width;
			}
		}

		// Height

		public static double Height(this INode image)
		{
			if (image == null)
				throw new ArgumentNullException("image");
			if (image[HeightField] != null)
				return (double) image[HeightField];

			var result = Conversions.FromMmToPixel(50);
			var customValue = image.CustomFields[HeightField];
			if (!String.IsNullOrEmpty(customValue))
				result = Double.Parse(customValue, CultureInfo.InvariantCulture);
			image[HeightField] = result;
			return result;
		}

		public static void SetHeight(this INode image, double height)
		{
			if (image == null)
				throw new ArgumentNullException("image");

			if (height > 0D) {
				image.CustomFields[HeightField] = height.ToString(CultureInfo.InvariantCulture);
				image[HeightField] = height;
			}
		}

		// KeepAspectRatio

		public static bool KeepAspectRatio(this INode image)
		{
			if (image == null)
				throw new ArgumentNullException("image");

			var customValue = image.CustomFields[KeepAspectRatioField];
			// default value - true
			return string.IsNullOrEmpty(customValue) || customValue == Boolean.TrueString;
		}

		public static void SetKeepAspectRatio(this INode image, bool saveRatio)
		{
			if (image == null)
				throw new ArgumentNullException("image");

			image.CustomFields[KeepAspectRatioField] = saveRatio.ToString();
		}

		// AspectRatio

		public static double AspectRatio(this INode image)
		{
			if (image == null)
				throw new ArgumentNullException("image");
			if (image[AspectRatioField] != null)
				return (double) image[AspectRatioField];

			// The ratio is width divided by height and defaults to 1.
			var result = 1.0;
			var customValue = image.CustomFields[AspectRatioField];
			if (!String.IsNullOrEmpty(customValue))
				result = Double.Parse(customValue, CultureInfo.InvariantCulture);
			image[AspectRatioField] = result;
			return result;
		}

		public static void SetAspectRatio(this INode image, double ratio)
		{
			if (image == null)
				throw new ArgumentNullException("image");

			if (ratio > 0D) {
				image.CustomFields[AspectRatioField] = ratio.ToString(CultureInfo.InvariantCulture);
				image[AspectRatioField] = ratio;
			}
		}


		// other

		public static double CalculateSizeRatio(this INode image)
		{
			if (image == null)
				throw new ArgumentNullException("image");

			// With the ratio kept, the stored ratio wins; otherwise it is derived, e.g. width 300
			// and height 150 give 2.
			return KeepAspectRatio(image) ? AspectRatio(image) : Width(image)/Height(image);
		}

		public static double CalculateHeight(this INode image)
		{
			if (image == null)
				throw new ArgumentNullException("image");

			// With the ratio kept, height follows width, e.g. width 300 over ratio 1.5 gives 200;
			// otherwise the stored height is used as is.
			return KeepAspectRatio(image) ? Width(image)/AspectRatio(image) : Height(image);
		}
	}
}
