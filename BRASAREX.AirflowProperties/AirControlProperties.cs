/*
 * Holds process-wide defaults for air control. The instance is created lazily on first access to
 * Default and is read when an air control task is built.
 */
namespace BRASAREX.AirflowProperties
{
	public class AirControlProperties
	{
		private static AirControlProperties _default;
		public static AirControlProperties Default => _default ?? (_default = new AirControlProperties());

		private double _bulkheadMaxR;
		private int _bulkheadMaxIterationCount;

		private AirControlProperties()
		{
			BulkheadMaxResistance = 100;
			BulkheadMaxIterationCount = 20;
			MinQSource = MinQSources.Bulkheads;
		}

		public double BulkheadMaxResistance
		{
			get { return _bulkheadMaxR; }
			set
			{
				// Zero or negative values are ignored, so the previous value stays in place (100
				// for resistance, 20 for iterations).
				if (value <= 0) return;
				_bulkheadMaxR = value;
			}
		}

		public int BulkheadMaxIterationCount
		{
			get { return _bulkheadMaxIterationCount; }
			set
			{
				if (value <= 0) return;
				_bulkheadMaxIterationCount = value;
			}
		}

		public MinQSources MinQSource { get; set; }
	}
}
