/*
 * Flags fans whose current flow lies outside their working range by drawing a translucent red disc
 * of radius 25 under them, when the wrong-fans display mode is on. FanIsNotWorkingProperly first
 * filters out non-fans, items without a rib, Temp and Emergency fan types, fans without a fan
 * template id, and stopped fans. It then compares the signed flow with the MinQ..MaxQ range from
 * FanProperties.FanPressure.
 */
using System;

using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class WrongFanPreRenderTemplate : RibItemPreRenderTemplateBase
	{
		public const double Epsilon = 0.001;

		/// <summary>
		/// Порядок отображения. Предварительный шаблон отображается до установки ветви на поверхности
		/// </summary>
		public override double OrderIndex
		{
			get { return 1; }
		}

		public static bool FanIsNotWorkingProperly(IRibItem fan)
		{
			if (fan == null)
				throw new ArgumentNullException("fan");

			if (!fan.Template.HasPropertyEnabled(
				RibItemTemplateBase.IsFanProperty))
			{
				return false;
			}

			if (fan.Rib == null)
			{
				return false;
			}

			// Temp and Emergency fans are never flagged, whatever their flow.
			if (AirflowProperties.FanProperties.FanType(fan) == AirflowProperties.FanTypes.Temp ||
				AirflowProperties.FanProperties.FanType(fan) == AirflowProperties.FanTypes.Emergency)
			{
				return false;
			}

			if (!AirflowProperties.FanProperties.FanTemplateId(fan).HasValue)
				return false;

			// The rib flow is negated for a reversed fan so it is measured in the fan's own
			// direction; for example, Q=40 on a reversed fan gives -40.
			double q = fan.Rib.Q * (fan.IsReversed ? -1 : 1) ;
			AirflowProperties.FanPressure pressure = AirflowProperties.FanProperties.FanPressure(fan);

			if (pressure.IsStopped)
				return false;

			// Both bounds count as working. For example, with MinQ 20 and MaxQ 60, q=20 is not
			// flagged, while q=-40 or q=61 is.
			return q < pressure.MinQ || q > pressure.MaxQ;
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

			if (!Scene.HasDisplayModeEnabled(DisplayWrongFansMode.ModeId))
			{
				return;
			}

			if (FanIsNotWorkingProperly(ribItem))
			{
				ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerRed, 0.30), null,
					new System.Windows.Point(0, 0),
					25, 25);
			}	
		}
	}
}
