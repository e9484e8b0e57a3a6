/*
 * Pre-render step that marks fans judged to be turned off with a red circle of radius 25 at the
 * item's origin. It acts only while the turned-off fans display mode is on.
 */
namespace BRASAREX.AirflowCalculation
{
	using BRASAREX.AirflowProperties;
	using BRASAREX.WelmeRen.Common;
	using System;
	using System.Windows;
	using System.Windows.Media;

	internal class TurnedOffFanTemplate : RibItemPreRenderTemplateBase
	{
		public override double OrderIndex => 1.0;

		/// <summary>
		/// An item counts as off only if it is a fan attached to a rib and the setting its type
		/// depends on is exactly zero. That setting is pressure for fixed-pressure fans, flow for
		/// fixed-Q fans and speed for pressure-curve fans. Fans of other types and non-fan items
		/// are never off. A null item throws ArgumentNullException.
		/// </summary>
		public static bool FanIsTurnedOff(IRibItem fan)
		{
			if (fan == null)
			{
				throw new ArgumentNullException("fan");
			}
			if (!fan.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty))
			{
				return false;
			}
			if (fan.Rib == null)
			{
				return false;
			}
			switch (FanProperties.FanType(fan))
			{
			case FanTypes.FixedPressure:
				return FanProperties.FanFixedPressure(fan).CompareTo(0.0) == 0;
			case FanTypes.FixedQ:
				return FanProperties.FanFixedQ(fan).CompareTo(0.0) == 0;
			case FanTypes.PressureCurve:
				return FanProperties.FanSpeed(fan).CompareTo(0.0) == 0;
			default:
				return false;
			}
		}

		public override void Render(IRibItem ribItem, DrawingContext ctx)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException("ribItem");
			}
			if (ctx == null)
			{
				throw new ArgumentNullException("ctx");
			}
			if (base.Scene.HasDisplayModeEnabled(DisplayTurnedOffFansMode.ModeId) && FanIsTurnedOff(ribItem))
			{
				// The circle is filled using the designer red color with 0.3 passed to the brush
				// cache and is drawn with no outline pen.
				ctx.DrawEllipse(base.RenderCache.SolidColorBrush(StandardColors.DesignerRed, 0.3), null, new Point(0.0, 0.0), 25.0, 25.0);
			}
		}
	}
}
