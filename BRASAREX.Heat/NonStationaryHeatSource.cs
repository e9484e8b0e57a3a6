using System;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
	/// <summary>
	/// Источник тепла по постоянному нестационарному коэффициенту
	/// </summary>
	class NonStationaryHeatSource : IHeatSource
	{
		#region Fields
		/// <summary>
		/// Нестационарный тепловой фактор
		/// </summary>
		double _nonStationaryHeatFactor;
		/// <summary>
		/// Нетронутая температура пород.
		/// </summary>
		double _untouchedRockT;
		// Параметр, который кэшируется, чтобы его слишком часто не вычислять
		double _airDensity;
		#endregion

		#region Constructor
		public NonStationaryHeatSource(double heatFactor, double untouchedRockT)
		{
			if (heatFactor < 0)
				throw new ArgumentOutOfRangeException("heatFactor");

			_nonStationaryHeatFactor = heatFactor;
			_untouchedRockT = untouchedRockT;
			_airDensity = AirOptions.Default.AirDensity;
		}
		#endregion

		#region Properties

		public bool UseForZeroQ
		{
			get { return true; }
		}
		#endregion

		#region Methods

		/// <summary>
		/// Модифицирует температуры для воздуха.
		/// </summary>
		/// <param name="rib">Ребро, подлежащее изменению</param>
		/// <param name="currentTime">Текущее время(с начала запуска проветривания)</param>
		/// <param name="deltaT">Промежуток, на который происходит расчет</param>
		/// <param name="lastIteration">Признак последней итерации</param>
		public void ModifyRibData(HeatedRib rib, double currentTime, double deltaT, bool lastIteration = false)
		{
			if (rib.AirTemperatures == null || rib.AirTemperatures.Length == 0)
				return;
			double Q = Math.Abs(rib.Q);
			// With no flow the exponent would be infinite, so the air settles to rock temperature.
			if (Math.Abs(Q) < double.Epsilon)
			{
				if (_nonStationaryHeatFactor > 0)
					for (int i = 0; i < rib.AirTemperatures.Length; i++)
						rib.AirTemperatures[i] = (float)_untouchedRockT;
				return;
			}

			int partCount = rib.AirTemperatures.Length;

			double partLen = rib.Length / partCount;
			double p = rib.Perimeter;
			float[] partAirTemperatures = rib.AirTemperatures;
			for (int i = 0; i < partCount; i++)
			{
				float T = partAirTemperatures[i];
				// Exponent is factor times wall area over air heat capacity flow. A large value
				// brings the air almost to rock temperature; zero leaves it unchanged.
				double partFactor = Math.Pow(Math.E, _nonStationaryHeatFactor * p * partLen / (1005.0 * _airDensity * Q));
				double partResT = (T + _untouchedRockT * (partFactor - 1.0)) / partFactor;
				partAirTemperatures[i] = (float)partResT;
			}
		}
		#endregion
	}
}
