/*
 * Recolours a rib's inner pen light blue when the aired-ribs display mode is on, the rib accepts
 * colour templates, and its absolute air velocity reaches the minimum given by
 * RibMinAirVelocityIndicator.RibMinAirVelocity.
 */
using System;

using System.Windows.Media;

using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
	class AiredRibTemplate : RibPreRenderTemplateBase
	{
		public const double Epsilon = 0.001;

		/// <summary>
		/// Порядок отображения.
		/// </summary>
		public override double OrderIndex
		{
			get { return 5; }
		}

		public override void Render(IRib rib, DrawingContext ctx)
		{
			if (rib.IgnoresColorTemplates)
                return;

			if (!Scene.HasDisplayModeEnabled(DisplayAiredRibsMode.ModeId))
			{
				return;
			}

			double velocity = RibProperties.TgdAirVelocity(rib);
			double minvelocity = RibMinAirVelocityIndicator.RibMinAirVelocity(rib);
			// The absolute value makes reversed flow count the same. A rib whose minimum is 0
			// (zero cross-section) passes even at velocity 0, since 0 < 0 is false.
			if (Math.Abs(velocity) < minvelocity)
			{
				return;
			}

			rib.InnerPen = RenderCache.Pen(rib.InnerPen, RenderCache.SolidColorBrush(
			  System.Windows.Media.Colors.LightBlue, 1.0)); 
		}
	}
}
