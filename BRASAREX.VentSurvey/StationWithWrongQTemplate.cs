/*
 * Pre-render template that draws a red circle around stations whose calculated air quantity
 * differs too much from their rib's Q while the wrong-Q display mode is on. Its static check is
 * shared with the wrong-Q station search.
 */
using System;
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.VentSurvey
{
	internal class StationWithWrongQTemplate : RibItemPreRenderTemplateBase
	{
		#region Overrides of RibItemRenderTemplateBase

		public override double OrderIndex => 1;

		
		/// <summary>
		/// Returns false for non-stations, for items without a rib, and when no station Q can be
		/// calculated.
		/// </summary>
		public static bool StationHasWrongQ(IRibItem station)
		{
			if (station == null)
				throw new ArgumentNullException(nameof(station));

			if (!station.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty))
				return false;

			if (station.Rib == null)
				return false;

			var options = VentSurveyOptions.Default;

			double? calculatedQ = station.CalculateStationQ();

			if (!calculatedQ.HasValue)
				return false;

			// With rib directions ignored, both quantities lose their sign, so a station Q of -20
			// matches a rib Q of 20.
			var stationQ    = options.IgnoreRibsDirections ? Math.Abs(calculatedQ.Value) : calculatedQ.Value;
			var ribQ         = options.IgnoreRibsDirections ? Math.Abs(station.Rib.Q) : station.Rib.Q;

			// The tolerance is either a fixed absolute value or a fraction of rib Q. For example,
			// rib Q 20 with WrongQPercent 0.1 gives 2, so a station Q of 23 is wrong and 21.5 is
			// not.
			var wrongQValue = options.WrongQIsAbsolute ? options.WrongQAbsolute : ribQ * options.WrongQPercent;

			// Math.Abs keeps the tolerance positive when rib Q is negative. A difference exactly
			// equal to it is not flagged.
			return Math.Abs(stationQ - ribQ) > Math.Abs(wrongQValue);
		}

		public override void Render(IRibItem ribItem, DrawingContext ctx)
		{
			if (ribItem == null)
				throw new ArgumentNullException(nameof(ribItem));
			if (ctx == null)
				throw new ArgumentNullException(nameof(ctx));

			if (!Scene.HasDisplayModeEnabled(DisplayStationsWithWrongQMode.ModeId))
				return;

			if (StationHasWrongQ(ribItem))
				ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerRed, 0.3), null,
				                new Point(), 25, 25);
		}

		#endregion
	}
}
