/*
 * Holds the gas concentration range and colour schema used for rib gradient fills, shared through
 * a lazily created Default. A new instance starts with a range of 0 to 5 and schema 0.
 */
namespace BRASAREX.Heat
{
	public class RibHeatGradientOptions
	{
		private static RibHeatGradientOptions _default;

		private double _minGasConcentration;

		private double _maxGasConcentration;

		public static RibHeatGradientOptions Default => _default ?? (_default = new RibHeatGradientOptions());

		public RibHeatGradientOptions()
		{
			MinGasConcentration = 0.0;
			MaxGasConcentration = 5.0;
			GasConcentrationColorSchema = 0;
		}

		public double MinGasConcentration
		{
			get
			{
				// The getters never report a minimum above the maximum. With min 5 and max 3
				// stored, MinGasConcentration returns 3 and MaxGasConcentration returns 5. When
				// the two are equal, both getters return that value.
				if (!(_minGasConcentration < _maxGasConcentration))
				{
					return _maxGasConcentration;
				}
				return _minGasConcentration;
			}
			set
			{
				_minGasConcentration = value;
			}
		}

		public double MaxGasConcentration
		{
			get
			{
				if (!(_maxGasConcentration > _minGasConcentration))
				{
					return _minGasConcentration;
				}
				return _maxGasConcentration;
			}
			set
			{
				_maxGasConcentration = value;
			}
		}

		public int GasConcentrationColorSchema { get; set; }
	}
}
