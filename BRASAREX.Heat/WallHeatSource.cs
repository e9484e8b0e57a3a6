using System;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
	/// <summary>
	/// Источник тепла, основанный на теплоотдаче через стенку выработки.
	/// </summary>
	class WallHeatSource : IHeatSource
	{
		#region Constructor
		/// <summary>
		/// Определяет новый объект источника тепла, основанный на теплоотдаче через стенку выработки.
		/// </summary>
		/// <param name="fromT">Температура среды со стороны FromNode</param>
		/// <param name="toT">Температура среды со стороны ToNode</param>
		public WallHeatSource(double fromT, double toT)
		{
			_fromT = fromT;
			_toT = toT;
		}
		#endregion

		#region Fields

		readonly double _fromT;
		readonly double _toT;
		// Плотность воздуха по умолчанию
		double _airDensity = AirOptions.Default.AirDensity;

		// Константы, касающиеся коэффициентов тепло и массообмена.
		public const double MinAirVelocityForAlphaDetecion = 0.05;
		public const double MaxAirVelocityForAlphaDetection = 15.0;

		#endregion

		#region Properties
		public bool UseForZeroQ { get { return true; } }
		#endregion

		#region Methods

		/// <summary>
		/// Вычисляет коэффициент теплоотдачи на основании скорости воздухотока, площади сечения выработки и ее периметра.
		/// </summary>
		/// <param name="airVelocity">Скорость воздухотока</param>
		/// <param name="crossArea">Площадь сечения выработки</param>
		/// <param name="perimeter">Периметр выработки</param>
		/// <param name="standardHeatFactor">Нормативное значение коэффициента тепло- и массообмена.</param>
		/// <param name="standardAirVelocity">Стандартная скорость воздухотока. Используется при перерасчетах.</param>
		/// <param name="standardCrossArea">Стандартная площадь сечения выработки. Используется при перерасчетах.</param>
		/// <param name="standardPerimeter">Стандартный периметр выработки. Используется при перерасчетах.</param>
		public static double CalculateHeatEmissionFactor(double airVelocity, double? crossArea, double? perimeter
			, double standardHeatFactor = 5.0, double standardAirVelocity = 10.0
			, double? standardCrossArea = null, double? standardPerimeter = null)
		{
			// A negative standard factor turns the heat exchange off.
			if (standardHeatFactor < 0.0)
				return 0.0;
			// Ограничение скорости движения воздуха, слишком маленькой и большой для alpha.
			if (Math.Abs(airVelocity) < MinAirVelocityForAlphaDetecion)
				return CalculateHeatEmissionFactor(MinAirVelocityForAlphaDetecion, crossArea, perimeter, standardHeatFactor, standardAirVelocity, standardCrossArea, standardPerimeter);
			if (Math.Abs(airVelocity) > MaxAirVelocityForAlphaDetection)
				return CalculateHeatEmissionFactor(MaxAirVelocityForAlphaDetection, crossArea, perimeter, standardHeatFactor, standardAirVelocity, standardCrossArea, standardPerimeter);

			// Устанавливаем долю коэффициента как таковую.
			double result = standardHeatFactor;
			if (standardAirVelocity > 0.0)
			{
				double u_u0 = Math.Abs(airVelocity / standardAirVelocity);

				// Устанавливаем долю от коэффициента в виде скорости.
				result *= Math.Pow(u_u0, 0.8);

			}
			// Накладываем возможные поправки, если этого приемлемо.
			if (crossArea > 0.0 && standardCrossArea > 0.0)
				result *= Math.Pow(standardCrossArea.Value / crossArea.Value, 0.2);
			if (perimeter > 0.0 && standardPerimeter > 0.0)
				result *= Math.Pow(perimeter.Value / standardPerimeter.Value, 0.2);

			return result;
		}

		/// <summary>
		/// Uses the rib's own standards; a cross area of 0.0001 or less gives zero velocities,
		/// which clamp to the minimum, and no velocity scaling.
		/// </summary>
		public static double CalculateHeatEmissionFactor(HeatedRib rib)
		{
			if (rib == null)
				throw new ArgumentNullException("rib");

			double crossArea = rib.CrossArea;
			double perimeter = rib.Perimeter;
			double Q = 0.0;
			if (crossArea > 0.0001)
				Q = rib.Q / crossArea;
			double standardVelocity = 0.0;
			if (crossArea > 0.0001)
				standardVelocity = rib.StandardHeatFactorQ / crossArea;
			double heatEmissionFactor = WallHeatSource.CalculateHeatEmissionFactor(Q, crossArea, perimeter, standardHeatFactor: rib.StandardHeatFactor, standardAirVelocity: standardVelocity
				, standardCrossArea: rib.StandardHeatFactorS, standardPerimeter: rib.StandardHeatFactorP);
			return heatEmissionFactor;
		}


		/// <summary>
		/// Пересчитывает распределение температуры воздуха в выработке от воздействия обменных процессов между стенкой и воздухом.
		/// Температура стенки линейно меняется от температуры со стороны FromNode до температуры со стороны ToNode.
		/// </summary>
		public void ModifyRibData(HeatedRib rib, double currentTime, double deltaT, bool lastIteration)
		{
			if (rib.AirTemperatures == null || rib.AirTemperatures.Length == 0)
				return;

			double heatEmissionFactor = CalculateHeatEmissionFactor(rib);
			double crossArea = rib.CrossArea;
			float[] partAirTemperature = rib.AirTemperatures;

			int parts = partAirTemperature.Length; // количество отрезков выработки
			double partLen = rib.Length / parts;
			double perimeter = rib.Perimeter * partLen;
			for (int i = 0; i < parts; i++) // пересчет температуры по отрезкам
			{
				// Wall temperature moves evenly between the ends without reaching either; with 3
				// parts, weights run from 3 and 1 up to 1 and 3, all over 4.
				double Twall = (_fromT * (parts - i) + _toT * (i + 1)) / (parts + 1);
				float T = partAirTemperature[i];
				partAirTemperature[i] = (float)RockLayerHeatCalculation.RecalculateAirTemperature(T, Twall, perimeter, crossArea * partLen, heatEmissionFactor, _airDensity, deltaT);
			}
		}
		#endregion
	}
}
