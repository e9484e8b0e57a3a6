/*
 * Pre-render step that recolors a rib's inner pen to flag roughness coefficients outside a fixed
 * band. It acts only while the invalid resistance color mode is on.
 */
namespace BRASAREX.AirflowCalculation
{
	using BRASAREX.AirflowProperties;
	using BRASAREX.WelmeRen.Common;
	using System;
	using System.Windows.Media;

	internal class RibInvalidResistanceTemplate : RibPreRenderTemplateBase
	{
		public override double OrderIndex => 5.0;

		public override void Render(IRib rib, DrawingContext ctx)
		{
			if (!base.Scene.HasDisplayModeEnabled(DisplayRibsInvalidResistanceColorMode.ModeId))
			{
				return;
			}
			// Alpha is derived from the rib's computed resistance, the same value the roughness
			// indicator rounds and displays.
			double value = RibProperties.CalculateRibAlpha(rib, RibProperties.CalculateR(rib));
			// Values below 0.001 turn the pen blue and values above 10 turn it red. Values from
			// 0.001 to 10 inclusive keep the existing pen.
			if (value.CompareTo(0.001) < 0)
			{
				rib.InnerPen = base.RenderCache.Pen(rib.InnerPen, base.RenderCache.SolidColorBrush(Colors.Blue));
			}
			else if (value.CompareTo(10.0) > 0)
			{
				rib.InnerPen = base.RenderCache.Pen(rib.InnerPen, base.RenderCache.SolidColorBrush(Colors.Red));
			}
		}
	}
}
