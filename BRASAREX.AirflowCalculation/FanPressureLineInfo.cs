/*
 * Pairs a required FanCurve with QColumn and HColumn names that default to "A" and "B".
 */
using BRASAREX.AirflowProperties;
using System;

namespace BRASAREX.AirflowCalculation
{
	internal class FanPressureLineInfo
	{
		/// <summary>
		/// A null curve is rejected here, and the private setter means Curve cannot be replaced
		/// from outside the class.
		/// </summary>
		public FanPressureLineInfo(FanCurve curve)
		{
			if (curve == null)
			{
				throw new ArgumentNullException(nameof(curve));
			}

			Curve = curve;
		}

		public string QColumn { get; set; } = "A";

		public string HColumn { get; set; } = "B";

		public FanCurve Curve { get; private set; }
	}
}
