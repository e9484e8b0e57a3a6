/*
 * Provides extension methods that store an item's orientation in its custom fields under the key
 * Orientation, as an invariant-culture integer string, and read it back.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{
	internal static class RibItemProps
	{

		public const string OrientationField = "Orientation";

		/// <summary>
		/// Returns orientation of specified <see cref="IRibItem"/>
		/// </summary>
		public static Orientations Orientation(this IRibItem item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}
			// A null or empty stored value yields Horizontal. A non-numeric one makes Int32.Parse
			// throw FormatException, and any parsed integer is cast to the enum as it is.
			Orientations result = Orientations.Horizontal;
			string customFieldValue = item.CustomFields[OrientationField];
			if (!String.IsNullOrEmpty(customFieldValue))
			{
				result = (Orientations)Int32.Parse(customFieldValue, CultureInfo.InvariantCulture);
			}
			return result;
		}

		/// <summary>
		///  Set orientation of specified <see cref="IRibItem"/>
		/// </summary>
		public static void SetOrientation(this IRibItem item, Orientations orientation)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}
			// Written with the invariant culture so that Orientation parses it back to the same
			// number.
			item.CustomFields[OrientationField] = ((int)orientation).ToString(CultureInfo.InvariantCulture);
		}


	}

}
