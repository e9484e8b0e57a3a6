using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;
using IoC = BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.PipeCalculation
{
	internal class LargeWaterVelocityTemplate : RibWithRedAuraTemplate
    {
        #region Public Methods

		// Не только это условие дает право рисовать оранжовую ауру. 
		public static bool WaterVelocityIsTooLarge(IRib rib)
		{
			if (rib == null) throw new ArgumentNullException("rib");
			if (!RibProperties.HasWaterPipe(rib))
				return false;

			// With no velocity limit set, the pipe is never reported as too fast.
			var velocityLimit = RibProperties.MaxWaterVelocity(rib);
			if (velocityLimit == null)
				return false;
			var velocity = RibProperties.CalculateWaterVelocity(rib);
			// A velocity exactly equal to the limit still counts as acceptable.
			if (velocity <= velocityLimit)
				return false;

			return true;
		}

        #endregion


        #region Protected Methods

		/// <summary>
		/// The aura needs both the display mode and an over-limit velocity; the search uses only
		/// the latter.
		/// </summary>
		protected sealed override bool IsEnabled(IRib rib)
		{
			// Режим должен быть включен
			if (!IoC.Scene.HasDisplayModeEnabled(DisplayLargeWaterVelocityMode.ModeId))
				return false;

			// Можно бы просто посчитать расход - но тогда выше придется заполнить все свойства мастер-ветви.
			return WaterVelocityIsTooLarge(rib);
		}

        #endregion
    }
}
