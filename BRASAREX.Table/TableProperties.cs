using System;
using System.Globalization;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;


namespace BRASAREX.Table
{
	/// <summary>
	/// Extends <see cref="INode">INode</see> with methods that set properties of the SceneTable extension.
	/// </summary>
	static internal class TableProperties
	{
		/// <summary>
		/// Gets the BorderColor property.
		/// </summary>
		/// <param name="node">The <see cref="IObjectWithCustomFields">node</see> to execute the method on.</param>
		public static Color BorderColor(this INode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			// read value of scene table.borderColor
			string value = node.CustomFields["SceneTable.BorderColor"];
			// Null or empty text means no colour has been stored, so the black default applies.
			// Any other text must be an integer or parsing throws.
			if (!string.IsNullOrEmpty(value))
				return int.Parse(value, NumberStyles.Integer).FromArgb();

			// use defaults
			return Colors.Black;
		}

		/// <summary>
		/// Sets the BorderColor property to a given value.
		/// </summary>
		/// <param name="node">The <see cref="IObjectWithCustomFields">node</see> to execute the method on.</param>
		/// <param name="value">The new value for the BorderColor property.</param>
		public static void SetBorderColor(this INode node, Color value)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			// The colour is stored as one signed ARGB integer in decimal text, which is the form
			// BorderColor parses back. Other text in this field makes BorderColor throw.
			node.CustomFields["SceneTable.BorderColor"] = value.ToArgb().ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Gets the BorderThickness property.
		/// </summary>
		/// <param name="node">The <see cref="IObjectWithCustomFields">node</see> to execute the method on.</param>
		public static double BorderThickness(this INode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			// read value of scene table.borderThickness
			string value = node.CustomFields["SceneTable.BorderThickness"];
			// Without stored text, the default is half a millimetre converted to pixels.
			if (!string.IsNullOrEmpty(value))
				return double.Parse(value, CultureInfo.InvariantCulture);

			// use defaults
			return Conversions.FromMmToPixel(0.5);
		}

		/// <summary>
		/// Sets the BorderThickness property to a given value.
		/// </summary>
		/// <param name="node">The <see cref="IObjectWithCustomFields">node</see> to execute the method on.</param>
		/// <param name="value">The new value for the BorderThickness property.</param>
		public static void SetBorderThickness(this INode node, double value)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			// Invariant culture keeps the decimal point as '.', so 1.5 is stored as "1.5" on every
			// machine and BorderThickness can read it back. The value is in pixels, the same unit
			// as the default.
			node.CustomFields["SceneTable.BorderThickness"] = value.ToString(CultureInfo.InvariantCulture);
		}
	}
}
