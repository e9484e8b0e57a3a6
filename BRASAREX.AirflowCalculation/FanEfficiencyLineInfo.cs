/*
 * Settable data for a fan efficiency line: the QColumn and HColumn names, defaulting to "A" and
 * "B", plus two point counts.
 */
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
	internal class FanEfficiencyLineInfo
	{
		public string QColumn { get; set; } = "A";

		public string HColumn { get; set; } = "B";

		public int AscendingPointsCount { get; set; }

		public int DescendingPointsCount { get; set; }
	}
}
