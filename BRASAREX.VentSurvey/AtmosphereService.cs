using System;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	/// <summary>
	/// Атмосфера на поверхности при воздушно-депрессионной съемке: стандартное давление, отметка
	/// поверхности, плотность воздуха и замеры атмосферного давления (замеры схемы в целом).
	/// Давления во внутренних единицах (мм вод. ст., т.е. кгс/м2).
	/// </summary>
	public class AtmosphereService
	{
		public static readonly AtmosphereService Default = new AtmosphereService();

		/// <summary>
		/// Стандартное атмосферное давление на поверхности, к которому приводятся замеры.
		/// </summary>
		public double StandardPressure { get; set; } = Conversions.FromPascalToMmWaterColumn(101325);

		/// <summary>
		/// Отметка поверхности, м.
		/// </summary>
		public double Elevation { get; set; }

		/// <summary>
		/// Плотность воздуха, кг/м3.
		/// </summary>
		public double Density { get; set; } = 1.2;

		/// <summary>
		/// Атмосферное давление на момент date по замерам атмосферного давления: между двумя
		/// замерами - линейно по времени, до первого и после последнего - по ближайшему, без
		/// замеров - стандартное.
		/// </summary>
		public double Pressure(DateTime date)
		{
			var measurements = IoC.Measurements.MeasurementsByType(AtmospherePMeasurementType.IdValue).OrderBy(m => m.Date).ToList();
			if (measurements.Count == 0)
				return StandardPressure;

			var after = measurements.FirstOrDefault(m => m.Date >= date);
			var before = measurements.LastOrDefault(m => m.Date <= date);
			if (after == null || before == null || after.Date == before.Date)
				return (after ?? before).Pressure();

			return CommonUtils.InterpolateLinearly(before.Pressure(), after.Pressure(), before.Date.Ticks, after.Date.Ticks, date.Ticks);
		}

		/// <summary>
		/// Приведенное давление: замер барометра на отметке elevation в момент date без изменения
		/// атмосферного давления относительно стандартного и без веса столба воздуха между этой
		/// отметкой и поверхностью (кгс/м2 = плотность, кг/м3, на высоту, м).
		/// </summary>
		public double CorrectedPressure(double measuredPressure, DateTime date, double elevation)
		{
			return measuredPressure - (Pressure(date) - StandardPressure) - Density * (Elevation - elevation);
		}
	}
}
