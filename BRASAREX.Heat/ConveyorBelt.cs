/*
 * Draws the conveyor belt symbol and identifies it to the heat model, with GOST switched on.
 * HasPropertyEnabled offers alignment along the segment unless the item is disabled. OnRender may
 * narrow the band so it fits inside the rib it sits on, while Perimeter always reports the full
 * 27.5 by 4.5 box.
 */
using BRASAREX.WelmeRen.Common;
using Fluent;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.Heat
{
	/// <summary>
	/// Conveyor belt symbol: a band along the airway divided into three sections.
	/// </summary>
	class ConveyorBelt : HeatModelSource
	{
		public const int CodeValue = 85;

		public override bool GOST => true;

		public override double Scale
		{
			get { return 1.8 * HeatModelView.Scale; }
		}

		public override IRibItemTemplate Copy()
		{
			return new ConveyorBelt();
		}

		public override int Code
		{
			get { return CodeValue; }
		}

		public override string OriginalDisplayName =>
			IoC.LanguageIsEnglish ? "Conveyor belt" : "Конвейерная лента";

		public override ImageSource IconSource =>
			UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/conveyor_belt_16.png", UriKind.RelativeOrAbsolute);

		public override void OnRender(DrawingContext ctx)
		{
			// Default half-height of the band. It is kept when rib properties are not checked or
			// the symbol is not on a rib.
			double outBorder = 2.25;

			if (CheckRibProperties && RibItem != null)
			{
				// Half the rib thickness, converted to symbol units by both scales, less a 0.25
				// margin. For example, thickness 10, RibItem.Scale 1 and Scale 2 give 10/2/1/2 -
				// 0.25 = 2.25, so the default stays; a thinner rib shrinks the band.
				double maxOutBorder = RibItem.Rib.Thickness / 2 / RibItem.Scale / Scale - 0.25;
				outBorder = Math.Min(outBorder, maxOutBorder);
			}

			Pen penLine = RibItemTemplateBase.RenderCache.Pen(RibItemTemplateBase.RenderCache.SolidColorBrush(Colors.Black, 1), 0.5);

			// The fill has no pen, so only the two long sides drawn below get edges.
			ctx.DrawRectangle(Brushes.White, null, new Rect(-13.75, -outBorder, 27.5, 2 * outBorder));
			ctx.DrawLine(penLine, new Point(-13.75, outBorder), new Point(13.75, outBorder));
			ctx.DrawLine(penLine, new Point(-13.75, -outBorder), new Point(13.75, -outBorder));
			// The vertical lines at x = ±6.25 split the 27.5-wide band into sections of 7.5, 12.5
			// and 7.5.
			ctx.DrawLine(penLine, new Point(6.25, outBorder), new Point(6.25, -outBorder));
			ctx.DrawLine(penLine, new Point(-6.25, outBorder), new Point(-6.25, -outBorder));
		}

		public override Rect Perimeter()
		{
			return new Rect(-13.75, -2.25, 27.5, 4.5);
		}

		public override bool HasPropertyEnabled(string propertyName)
		{
			if (IsDisabled) return false;
			if (propertyName == RibItemTemplateBase.IsAlignedAlongSegmentProperty) return true;
			return base.HasPropertyEnabled(propertyName);
		}
	}
}
