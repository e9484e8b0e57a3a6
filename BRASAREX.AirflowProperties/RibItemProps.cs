/*
 * Reads and writes a rib item's air control settings as strings in its custom fields, returning
 * defaults when a field is absent.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
	public static class RibItemProps
	{
		public const string IsUnderControlField = "AirControl.IsUnderControl";
		public const string FanMaxPressureField = "AirControl.VentilatorMaxPressure";
		public const string BulkheadMinQField = "AirControl.BulkheadMinQ";

		public static bool IsUnderControl(this IRibItem ribItem)
		{
			if (ribItem == null) throw new ArgumentNullException(nameof(ribItem));

			// The value is stored via bool.ToString, so the text is "True" or "False". A missing
			// field means not under control, and any other text makes bool.Parse throw.
			return ribItem.CustomFields.HasField(IsUnderControlField) &&
			       bool.Parse(ribItem.CustomFields[IsUnderControlField]);
		}

		public static void SetIsUnderControl(this IRibItem ribItem, bool value)
		{
			if (ribItem == null) throw new ArgumentNullException(nameof(ribItem));

			ribItem.CustomFields[IsUnderControlField] = value.ToString();
		}

		public static double FanMaxPressure(this IRibItem ribItem)
		{
			if (ribItem == null) throw new ArgumentNullException(nameof(ribItem));

			// Invariant culture keeps the decimal point stable across locales. Without a stored
			// value, the default is 100 Pa converted to millimetres of water column.
			return ribItem.CustomFields.HasField(FanMaxPressureField)
				? double.Parse(ribItem.CustomFields[FanMaxPressureField], CultureInfo.InvariantCulture)
				: Conversions.FromPascalToMmWaterColumn(100);
		}

		public static void SetFanMaxPressure(this IRibItem ribItem, double maxPressure)
		{
			if (ribItem == null) throw new ArgumentNullException(nameof(ribItem));
			// Negative values are ignored and leave the stored value unchanged.
			if (maxPressure < 0) return;

			ribItem.CustomFields[FanMaxPressureField] = maxPressure.ToString(CultureInfo.InvariantCulture);
		}

		public static double BulkheadMinQ(this IRibItem ribItem)
		{
			if (ribItem == null) throw new ArgumentNullException(nameof(ribItem));

			// A missing minimum reads as 0, so the default check then only requires the rib's flow
			// to be non-negative.
			return ribItem.CustomFields.HasField(BulkheadMinQField)
				? double.Parse(ribItem.CustomFields[BulkheadMinQField], CultureInfo.InvariantCulture)
				: 0;
		}

		public static void SetBulkheadMinQ(this IRibItem ribItem, double minQ)
		{
			if (ribItem == null) throw new ArgumentNullException(nameof(ribItem));
			if (minQ < 0) return;

			ribItem.CustomFields[BulkheadMinQField] = minQ.ToString(CultureInfo.InvariantCulture);
		}
	}
}
