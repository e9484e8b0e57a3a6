/*
 * Pre-render template that draws a blue circle of radius 25 at the item's origin for stations used
 * in calculation. It draws nothing unless the matching display mode is on, the template marks the
 * item as a station, and the item is attached to a rib.
 */
using System;
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.VentSurvey
{
	internal class StationUsedInCalculationTemplate : RibItemPreRenderTemplateBase
	{
		#region Overrides of RibItemRenderTemplateBase
		
		public override double OrderIndex => 1;
		public override void Render(IRibItem ribItem, DrawingContext ctx)
		{
			if (ribItem == null)
				throw new ArgumentNullException(nameof(ribItem));
			if (ctx == null)
				throw new ArgumentNullException(nameof(ctx));

			if (!Scene.HasDisplayModeEnabled(DisplayStationsUsedInCalculationMode.ModeId))
				return;
			
			if (!ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty))
				return;

			if (ribItem.Rib == null)
				return;

			// The circle is filled, with no outline pen passed.
			if (ribItem.StationIsUsedInCalculation())
				ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerBlue, 0.3), null, 
				                new Point(),25, 25);
		}

		#endregion
	}
}
