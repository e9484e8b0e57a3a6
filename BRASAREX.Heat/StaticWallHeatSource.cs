using System;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
	/// <summary>
	/// Источник тепла, который базируется на распределении температуры в стенках выработки, из чего определяет
	/// устанавившуюся температуру воздуха
	/// </summary>
	class StaticWallHeatSource : IHeatSource
	{
		#region Constructor
		public StaticWallHeatSource(RockHeatModel heatModel, RockHeatDistribution heatDistribution)
		{
			if (heatModel == null)
				throw new ArgumentNullException("heatModel");

			if (heatDistribution == null)
				throw new ArgumentNullException("heatDistribution");

			HeatModel = heatModel;
			HeatDistribution = heatDistribution;
		}
		#endregion

		#region Fields
		public const double AirPressure = 101325.0;
		// Температура стенок по участкам выработки
		float[] _wallTemperature;
		/// <summary>
		/// Теплоемкость воздуха.
		/// </summary>
		double _airHeatCapacity;
		#endregion

		#region Properties
		public bool UseForZeroQ
		{ get { return true; } }
		/// <summary>
		/// Параметры, с которыми проводятся расчеты, введенные в GUI.
		/// </summary>
		public RockHeatModel HeatModel { get; private set; }
		public RockHeatDistribution HeatDistribution { get; private set; }
		#endregion

		#region Methods

		/// <summary>
		/// Изменяет температуру воздуха в выработке с учетом температуры стенок.
		/// </summary>
		/// <param name="rib">Ребро, подлежащее изменению</param>
		/// <param name="currentTime">Текущее время(с начала запуска проветривания)</param>
		/// <param name="deltaT">Промежуток, на который происходит расчет</param>
		/// <param name="lastIteration">Признак последней итерации</param>
		public void ModifyRibData(HeatedRib rib, double currentTime, double deltaT, bool lastIteration = false)
		{
			if (rib.AirTemperatures == null || rib.AirTemperatures.Length == 0)
				return;

			ModifyRibAirTemperature(rib, deltaT);
		}

		/// <summary>
		/// The wall temperature is cached from the first call, so later changes to the heat
		/// distribution are not seen.
		/// </summary>
		private float[] WallTemperature()
		{
			if (_wallTemperature == null)
			{
				float[,] rockTemperature = HeatDistribution.RockTemperature;
				int ribLengthPartCount = rockTemperature.GetLength(0);
				_wallTemperature = new float[ribLengthPartCount];
				for (int i = 0; i < ribLengthPartCount; i++)
					_wallTemperature[i] = rockTemperature[i, 0];
			}

			return _wallTemperature;
		}


		/// <summary>
		/// Пересчитывает температуру воздуха в выработке по заданной температуре стенок.
		/// </summary>
		public static void ModifyRibAirTemperature(HeatedRib rib, float[] wallTemperature, double timeDelta, double heatEmissionFactor)
		{
			float[] partAirTemperatures = rib.AirTemperatures;

			int partCount = partAirTemperatures.Length;
			double partLen = rib.Length / partCount;
			for (int i = 0; i < partCount; i++)
			{
				float T = partAirTemperatures[i];
				float T2 = HeatCalculationMethod.InterpolateValue(wallTemperature, i, partCount, true);
				double airDensity = OneRibRockHeatCalculationTask.CalculateAirDensity(T, AirPressure, AirPressure, i, partCount);
				partAirTemperatures[i] = (float)RockLayerHeatCalculation.RecalculateAirTemperature(T, T2, rib.Perimeter * partLen, rib.CrossArea * partLen, heatEmissionFactor, airDensity, timeDelta);
			}
		}

		/// <summary>
		/// Пересчитывает температуру воздуха в выработке по температуре стенок из распределения температуры в породе.
		/// </summary>
		void ModifyRibAirTemperature(HeatedRib rib, double timeDelta)
		{
			// Коэффициент теплоотдачи вычисляется напрямую по параметрам ребра.
			double heatEmissionFactor = WallHeatSource.CalculateHeatEmissionFactor(rib);

			float[] wallTemperature = WallTemperature();
			ModifyRibAirTemperature(rib, wallTemperature, timeDelta, heatEmissionFactor);
		}
		#endregion
	}
}
