/*
 * Marks airflow-arrow items whose direction disagrees with the computed flow of their rib by
 * drawing a translucent red disc under them. The disc is drawn only when the wrong-arrows display
 * mode is on. The static check compares the sign of rib.Q with the arrow's reversal flag, and
 * treats near-zero flow as having no direction.
 */
using System;

using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common; // RenderCache

namespace BRASAREX.AirflowCalculation
{
	class WrongAirFlowArrowTemplate : RibItemPreRenderTemplateBase
	{
		public const double Epsilon = 0.001;

		/// <summary>
		/// Порядок отображения. Предварительный шаблон отображается до установки ветви на поверхности
		/// </summary>
		public override double OrderIndex
		{
			get { return 1; }
		}

		/// <summary>
		/// An item is flagged only if its template has the airflow-arrow property and it sits on a
		/// rib segment.
		/// </summary>
		public static bool AirflowArrowIsWrong(IRibItem ribItem)
		{
			if (ribItem == null)
				throw new ArgumentNullException("ribItem");

			if (!ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsAirflowArrowProperty))
				return false;

			if (ribItem.RibSegment == null)
				return false;

			// The nullable result is compared with a plain bool. For example, Q=5 and not reversed
			// gives true == true, so the arrow is fine, while Q=-5 and not reversed is flagged.
			// Any |Q| < 0.001 yields null, which never equals true or false, so such arrows are
			// always flagged.
			if (RibAirFlowDirection(ribItem.Rib) != !ribItem.IsReversed)
				return true;

			return false;
		}

		private static bool? RibAirFlowDirection(IRib rib)
		{
			if (rib == null)
				throw new ArgumentNullException("rib");

			double q = rib.Q;

			if (Math.Abs(q) < Epsilon)
				return null;
			else
				return q > 0;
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

			if (!Scene.HasDisplayModeEnabled(DisplayWrongAirflowArrowsMode.ModeId))
			{
				return;
			}

			if (AirflowArrowIsWrong(ribItem))
			{
				// The disc has radius 15 and is centred on the item's origin; the fan check in
				// WrongFanPreRenderTemplate uses 25.
				ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerRed, 0.30), null,
					new System.Windows.Point(0, 0),
					15, 15);
			}
		}
	}
}
