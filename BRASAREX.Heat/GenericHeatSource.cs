using System.Collections.Generic;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
	/// <summary>
	/// Источник тепла, имеющий канонический вид.
	/// </summary>
	class GenericHeatSource : HeatSourceWithSchedule, IHeatSource
	{
		#region Fields
		readonly double _powerInKilowatts;
		readonly double _heatSourceLength;
		readonly double _location;
		// Значение, которое указывает, является ли источник источником(false) или стоком(true).
		bool _isCooling;
		// Параметр, который кэшируется, чтобы его слишком часто не вычислять
		double _airDensity = AirOptions.Default.AirDensity;
		public const double DefaultLength = 2.0;
		#endregion

		#region Constructor & Destructor

		/// <summary>
		/// CTOR
		/// </summary>
		/// <param name="powerInKilowatts">Мощность источника/стока в Кв</param>
		/// <param name="heatSourceLength">Протяженность источника тепла в метрах</param>
		/// <param name="location">Относительное расположение источника тепла в выработке</param>
		/// <param name="schedules">Расписание, с которым предпринимается попытка изменить данные(вектор температур).
		/// Изменения выполнятся только при том условии, что текущий момент времени удовлетворяет условию расписания. Если расписание состоит из нескольких промежутков,
		/// то достаточно удовлетворения только одному из этих условий.</param>
		/// <param name="isCooling">Флаг, является ли этот источник источником тепла(false) или стоком тепла(true)</param>
		public GenericHeatSource(double powerInKilowatts, double heatSourceLength, double location, IEnumerable<HeatSourceSchedule> schedules, bool isCooling = false)
			: base(schedules)
		{
			_powerInKilowatts = powerInKilowatts;
			_heatSourceLength = heatSourceLength;
			_location = location;
			_isCooling = isCooling;
		}
		#endregion

		#region Properties
		public bool UseForZeroQ { get { return true; } }
		#endregion

		#region Methods

		/// <summary>
		/// Модифицирует температуры для воздуха.
		/// </summary>
		/// <param name="rib">Ребро, подлежащее изменению</param>
		/// <param name="currentTime">Текущее время(с начала запуска проветривания)</param>
		/// <param name="deltaT">Промежуток, на который происходит расчет</param>
		public override void ModifyDataInternal(HeatedRib rib, double currentTime, double deltaT)
		{
			if (rib.AirTemperatures == null || rib.AirTemperatures.Length == 0)
				return;

			double startRatio, endRatio;
			SourceHelpers.SourceStartAndEnd(rib.Length, _heatSourceLength, _location, out startRatio, out endRatio);

			double effectiveLength = (endRatio - startRatio) * rib.Length;
			double area = rib.CrossArea;
			if (effectiveLength <= 0 || area <= 0)
				return;

			int partCount = rib.AirTemperatures.Length;
			double partlen = rib.Length / partCount;	// Длина участка выработки

			// Power given to one part length of the source, e.g. 10 kW on a 5 m source with 1 m
			// parts gives 2 kW per part.
			double powerRatioToLength = (_powerInKilowatts * partlen) / effectiveLength;

			int coeff = _isCooling ? -1 : 1;
			for (int i = 0; i < partCount; i++)
			{
				double partStartRatio = ((double)i) / partCount;
				double partEndRatio = ((double)(i + 1)) / partCount;
				double partEffectiveLength = SourceHelpers.SourcePartLength(partStartRatio, partEndRatio, startRatio, endRatio);
				// Считаем в килоджоулях
				rib.AirTemperatures[i] += coeff * (float)(partEffectiveLength * ((powerRatioToLength * deltaT * 1000.0) / (1005.0 * _airDensity * area * partlen)));
			}
		}
		#endregion
	}
}
