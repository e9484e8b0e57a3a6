using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
	/// <summary>
	/// Источник тепла, который генерируется за счет автосжатия
	/// </summary>
	class AutoCompressionHeatSource : IHeatSource
	{
		#region IHeatSource Members

		/// <summary>
		/// Left out when there is no flow, since there is no direction of travel.
		/// </summary>
		public bool UseForZeroQ { get { return false; } }

		/// <summary>
		/// Изменяет данные в ребре.
		/// </summary>
		/// <param name="rib">Ребро, подлежащее изменению</param>
		/// <param name="currentTime">Текущее время(с начала запуска проветривания)</param>
		/// <param name="deltaT">Продолжительность интервала времени для расчета</param>
		public void ModifyRibData(HeatedRib rib, double currentTime, double deltaT, bool lastIteration)
		{
			if (rib.AirTemperatures == null || rib.AirTemperatures.Length == 0)
				return;

			int partCount = rib.AirTemperatures.Length;
			if (partCount == 0)
				return;

			// The cast means this source only works with ribs that are Rib<AiredNode>.
			double endElevation = ((Rib<AiredNode>)rib).ToNode.Elevation;
			double startElevation = ((Rib<AiredNode>)rib).FromNode.Elevation;

			// Если направление воздухотока изменено, то и направление
			// перепада высот меняем на обратное.
			float deltaT2 = (float)HeatPhysicsHelper.AirTDeltaFromAutoCompression(
				((rib.Q > 0.0) ? 1 : -1) * (startElevation - endElevation) / partCount);
			for (int i = 0; i < partCount; i++)
				rib.AirTemperatures[i] += deltaT2;
		}


		#endregion
	}
}
