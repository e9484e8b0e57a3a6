/*
 * Stores and reads a note's display settings as string entries in a node's CustomFields, through
 * paired get/set extension methods on INode. Getters fall back to defaults when a field is absent:
 * NoteOptions.Default for font settings, fixed colors for the background and the reference mark,
 * and true for the background flag. Numbers and ARGB color integers are written with the invariant
 * culture, and booleans with bool.ToString, so the getters compare against bool.TrueString.
 * MaxLength also keeps a parsed copy in the node's own indexer, and SetMaxLength updates that copy
 * together with the custom field.
 */
using System;
using System.Globalization;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;


namespace BRASAREX.Note
{
	internal static class NoteProperties
	{
		/// <summary>
		/// Lower bound that SetMaxLength applies. Because it is positive, a stored width can never
		/// clash with the -1 marker that MaxLength caches for "no limit".
		/// </summary>
		public const double MinNoteMaxLength = 9.44;

		public static string Text(this INode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			// A null lookup is replaced by a language-dependent default, so this getter never
			// returns null. An empty string that was set earlier is returned unchanged.
			string text = node.CustomFields["Note.Text"];

			if (text == null)
			{
				if (IoC.LanguageIsEnglish)
				{
					text = "Note";
				}
				else
				{
					text = "Надпись";
				}
			}

			return text;
		}

		public static void SetText(this INode node, string value)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			node.CustomFields["Note.Text"] = value;
		}

		public static double FontSize(this INode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			// HasField is checked first so that a missing entry uses the configured default and
			// never reaches double.Parse.
			if (node.CustomFields.HasField("Note.FontSize"))
			{
				return double.Parse(node.CustomFields["Note.FontSize"], CultureInfo.InvariantCulture);
			}
			return NoteOptions.Default.DefaultFontSize;
		}

		public static void SetFontSize(this INode node, double value)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			node.CustomFields["Note.FontSize"] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static string FontFamily(this INode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			return node.CustomFields["Note.FontFamily"] ?? NoteOptions.Default.DefaultFontFamily;
		}

		public static void SetFontFamily(this INode node, string value)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			node.CustomFields["Note.FontFamily"] = value;
		}

		public static bool HasBoldFont(this INode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			if (node.CustomFields.HasField("Note.HasBoldFont"))
			{
				// The comparison is case-sensitive against "True", which is what SetHasBoldFont
				// writes. Any other stored text reads as false.
				return node.CustomFields["Note.HasBoldFont"] == bool.TrueString;
			}
			return NoteOptions.Default.DefaultFontIsBold;
		}

		public static void SetHasBoldFont(this INode node, bool value)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			node.CustomFields["Note.HasBoldFont"] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static bool HasBorder(this INode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			// Unlike bold and italic, this has no configured default: a missing field is not equal
			// to "True", so a note starts without a border.
			return node.CustomFields["Note.HasBorder"] == bool.TrueString;
		}

		public static void SetHasBorder(this INode node, bool value)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			node.CustomFields["Note.HasBorder"] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static bool HasItalicFont(this INode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			if (node.CustomFields.HasField("Note.HasItalicFont"))
			{
				return node.CustomFields["Note.HasItalicFont"] == bool.TrueString;
			}
			return NoteOptions.Default.DefaultFontIsItalic;
		}

		public static void SetHasItalicFont(this INode node, bool value)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			node.CustomFields["Note.HasItalicFont"] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static Color Foreground(this INode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			if (node.CustomFields.HasField("Note.ForegroundColor"))
			{
				// The field holds the signed ARGB integer written by SetForeground, which is
				// turned back into a Color here.
				return ColorExtensions.FromArgb(int.Parse(node.CustomFields["Note.ForegroundColor"]));
			}
			return NoteOptions.Default.DefaultFontColor;
		}

		public static void SetForeground(this INode node, Color value)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			node.CustomFields["Note.ForegroundColor"] = value.ToArgb().ToString(CultureInfo.InvariantCulture);
		}

		public static Color RefMarkColor(this INode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			if (node.CustomFields.HasField("Note.RefMarkColor"))
			{
				return ColorExtensions.FromArgb(int.Parse(node.CustomFields["Note.RefMarkColor"]));
			}
			return Colors.Black;
		}

		public static void SetRefMarkColor(this INode node, Color color)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			node.CustomFields["Note.RefMarkColor"] = color.ToArgb()
				.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Returns the maximum width, or null when there is none. The node indexer acts as a cache
		/// in which -1 means "no limit". On the first call the field is parsed and the result, or
		/// -1, is stored there; later calls read only the cache.
		/// </summary>
		public static double? MaxLength(this INode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			// A cached -1 maps back to null, and any other cached value is returned as it is.
			if (node["Note.MaxLength"] != null)
			{
				double d = CommonUtils.GetDouble(node["Note.MaxLength"].ToString());
				if (d != -1.0)
				{
					return d;
				}

				return null;
			}

			double? result = null;

			if (node.CustomFields["Note.MaxLength"] != null)
			{
				result = CommonUtils.GetDouble(node.CustomFields["Note.MaxLength"]);
			}
			else
			{
				result = null;
			}
			node["Note.MaxLength"] = result ?? -1.0;
			return result;
		}

		public static void SetMaxLength(this INode node, double? value)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}
			
			// The clamp runs before both stores, so the field and the cache always agree; for
			// example, 5 becomes 9.44 in both.
			if (value != null && value < MinNoteMaxLength)
			{
				value = MinNoteMaxLength;
			}

			if (value != null)
			{
				node.CustomFields["Note.MaxLength"] = value.ToString();
			}
			else
			{
				node.CustomFields["Note.MaxLength"] = null;
			}

			// Keeps the cache in step with the field so MaxLength never returns a stale value.
			// Clearing the width caches -1, so MaxLength returns null without parsing again.
			node["Note.MaxLength"] = value ?? -1d;
		}

		public static bool HasBackground(this INode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			string value = node.CustomFields["Note.HasBackground"];
			// A missing or empty field means the background is shown, so only a stored "False"
			// hides it.
			return string.IsNullOrEmpty(value) || value == bool.TrueString;
		}

		public static void SetHasBackground(this INode node, bool hasBackground)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			node.CustomFields["Note.HasBackground"] = hasBackground
				? bool.TrueString
				: bool.FalseString;
		}

		public static Color Background(this INode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}
			
			string background = node.CustomFields["Note.Background"];

			// An empty or missing field falls back to white.
			if (!string.IsNullOrEmpty(background))
			{
				return ColorExtensions.FromArgb(int.Parse(background, CultureInfo.InvariantCulture));
			}
			return Colors.White;
		}

		public static void SetBackground(this INode node, Color background)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}
			
			node.CustomFields["Note.Background"] = background.ToArgb()
				.ToString(CultureInfo.InvariantCulture);
		}
	}
}
