using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
	/// <summary>
	/// Источник газовыделений
	/// </summary>
	class GasEmissionSource : HeatSourceWithSchedule, IHeatSource
	{
		#region Fields

		private readonly double _emissionIntensity;
		private readonly double _emissionLength;
		private readonly double _gasConcentration;
		private readonly double _gasConsumptionRib;
		private readonly int _gasParametersType;
		private readonly double _location;

		readonly bool _isAbsorbing;
		#endregion

		#region Constructor

		public GasEmissionSource(IEnumerable<HeatSourceSchedule> schedules
			, int gasParametersType, double gasConcentration, double gasConsumptionRib
			, double emissionIntensity, double emissionLength, double location, bool isAbsorbing = false)
			: base(schedules)
		{
			if (schedules == null)
				throw new ArgumentNullException("schedules");

			_emissionIntensity = emissionIntensity;
			_location = location;
			_emissionLength = emissionLength;
			_isAbsorbing = isAbsorbing;
            _gasParametersType = gasParametersType;
            _gasConcentration = gasConcentration;
            _gasConsumptionRib = gasConsumptionRib;
        }

		#endregion

		#region Properties

		public bool UseForZeroQ { get { return true; } }
		#endregion

		#region Methods
		public override void ModifyDataInternal(HeatedRib rib, double currentTime, double deltaT)
		{
			if (rib.GasConcentrations == null || rib.GasConcentrations.Length == 0)
				return;

			double startRatio, endRatio;
            SourceHelpers.SourceStartAndEnd(rib.Length, _emissionLength, _location, out startRatio, out endRatio);

			// Length of working covered by the source, used to spread gas evenly over it.
			double effectiveLength = (endRatio - startRatio) * rib.Length;

			// 1. Вычисляем какое количество газа выделится при текущем шаге расчета - gasQ .
            double gasQ = _gasParametersType == 0 ?
                (_emissionIntensity*deltaT)
                : _gasConsumptionRib * _gasConcentration / 100 * deltaT;

            // 2. Делим на сколько-то равных участков выработку - расстояние между участками - partLength.
            // Количество участков совпадает с количеством концентраций газа в выработке (rib.GasConcentrations.Length) 
            int partCount = rib.GasConcentrations.Length;
			double partLength = rib.Length / partCount;
			double partVolume = partLength * rib.CrossArea;

			if (partVolume < double.Epsilon)
				return; // Проверку именно на double.Epsilon, а не на 0, чтобы исключить l = 0, но S != 0, а также все маленькие l и S, но == 0.

			// 3. Для каждого участка выработки вычисляем количество выделившегося газа.
			// Вычисляем - GasQ / EffectiveLength * PartLen, где PartLen должно учитывать, попадает ли текущий участок полностью на период газовыделения,
			// полностью не попадает в этот период или же попадает только частично.
			double partGasCoeff;
			// A source of almost zero length puts no gas in, which avoids dividing by a near zero
			// length.
			if(effectiveLength > 0.0001)
				partGasCoeff = (gasQ * partLength) / effectiveLength;
			else
				partGasCoeff = 0;
			int abs = _isAbsorbing ? -1 : 1;
			for (int i = 0; i < partCount; i++)
			{
				double partStartRatio = ((double)i) / partCount;
                double partEndRatio = ((double)(i + 1)) / partCount;
                double partEffectiveLength = SourceHelpers.SourcePartLength(partStartRatio, partEndRatio, startRatio, endRatio);

				// 4. Модифицируем исходную концентрацию газа на данном участке, переводя количество газа в относительные единицы.
				rib.GasConcentrations[i] = (float)Math.Max(0.0, Math.Min((rib.GasConcentrations[i] * partVolume + abs * partEffectiveLength * partGasCoeff) / partVolume, 1.0));
			}
		}
		#endregion
	}
}
