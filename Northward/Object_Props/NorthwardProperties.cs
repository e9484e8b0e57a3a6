/*
 * Extension methods keep a node's lettering settings as strings in its CustomFields under
 * "Northward." keys and read them back. Setters write numbers and ARGB colors with the invariant
 * culture, and getters parse them the same way, so the stored text does not depend on the
 * machine's locale. When a field is missing, getters fall back to LetterOptions.Default or a fixed
 * value.
 */
using System;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;

using Northward.Options;

namespace Northward.Object_Props
{
	internal static class NorthwardProperties
	{
		/// <summary>
		///   Обновление связанной поверхности узла (синхронизация значений и поверхности)
		/// </summary>
		public static void RefreshNode([NotNull] this INode node)
		{
			if (node == null)
				throw new ArgumentNullException(nameof(node));
			
			// Only the text field is cleared; the other settings stored on the node are left as
			// they are.
			node.CustomFields[@"Northward.Text"] = null;
		}

		public static void SetScale([NotNull] this INode node, double? value)
		{
			if (node == null)
				throw new ArgumentNullException(nameof(node));
			
			// A null scale is stored as an empty string rather than a number.
			node.CustomFields[@"Northward.Scale"] =
				value?.ToString(System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty;
		}

		public static void SetFontSize([NotNull] this INode node, double value)
		{
			if (node == null)
				throw new ArgumentNullException(nameof(node));
			
			// The value is divided before it is stored, so 5 is saved as about 18.9; FontSize
			// returns the stored figure without dividing back.
			node.CustomFields[@"Northward.FontSize"] =
				(value / 0.26458333333333334).ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		[NotNull]
		public static string FontFamily([NotNull] this INode node)
		{
			if (node == null)
				throw new ArgumentNullException(nameof(node));
			
			// If the indexer gives null, the configured default family is used instead.
			return node.CustomFields[@"Northward.FontFamily"]
				   ?? LetterOptions.Default.DefaultFontFamily;
		}

		public static void SetFontFamily([NotNull] this INode node, [NotNull] string value)
		{
			if (node == null)
				throw new ArgumentNullException(nameof(node));

			node.CustomFields[@"Northward.FontFamily"] = value;
		}

		public static Color Foreground([NotNull] this INode node)
		{
			if (node == null)
				throw new ArgumentNullException(nameof(node));
			
			// The stored text is parsed as a packed ARGB integer, and int.Parse throws on anything
			// else, including an empty string.
			if (node.CustomFields.HasField(@"Northward.ForegroundColor"))
				return int.Parse(node.CustomFields[@"Northward.ForegroundColor"]).FromArgb();
			
			return LetterOptions.Default.DefaultFontColor;
		}

		public static Color RefMarkColor([NotNull] this INode node)
		{
			if (node == null)
				throw new ArgumentNullException(nameof(node));
			
			if (node.CustomFields.HasField(@"Northward.RefMarkColor"))
				return int.Parse(node.CustomFields[@"Northward.RefMarkColor"]).FromArgb();
			
			return Colors.Black;
		}

		public static void SetRefMarkColor([NotNull] this INode node, Color color)
		{
			if (node == null)
				throw new ArgumentNullException(nameof(node));
			
			node.CustomFields[@"Northward.RefMarkColor"] =
				color.ToArgb().ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		public static double FontSize([NotNull] this INode node)
		{
			if (node == null)
				throw new ArgumentNullException(nameof(node));
			
			if (node.CustomFields.HasField(@"Northward.FontSize"))
				return double.Parse(node.CustomFields[@"Northward.FontSize"],
									System.Globalization.CultureInfo.InvariantCulture);
			
			return LetterOptions.Default.DefaultFontSize;
		}

		public static double Scale([NotNull] this INode node)
		{
			if (node == null)
				throw new ArgumentNullException(nameof(node));
			
			// Both a missing field and the empty string written by SetScale(null) give the 100.0
			// default.
			if (node.CustomFields.HasField(@"Northward.Scale")
				&& !string.IsNullOrEmpty(node.CustomFields[@"Northward.Scale"]))
				return double.Parse(node.CustomFields[@"Northward.Scale"],
									System.Globalization.CultureInfo.InvariantCulture);
			
			return 100.0;
		}
	}
}
