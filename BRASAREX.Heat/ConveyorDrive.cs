/*
 * Draws the conveyor drive symbol as a 25 by 5 box crossed by a diagonal and identifies it to the
 * heat model. When rib properties are checked on a placed item, the box sits beside the line at an
 * offset derived from the rib's thickness; otherwise it is centred on the line. HasPropertyEnabled
 * offers alignment along the segment unless the item is disabled.
 */
using BRASAREX.WelmeRen.Common;
using Fluent;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.Heat
{
	class ConveyorDrive : HeatModelSource
	{
		public const int CodeValue = 124;

		public override double Scale
		{
			get { return 0.9 * HeatModelView.Scale; }
		}

		public override IRibItemTemplate Copy()
		{
			return new ConveyorDrive();
		}

		public override int Code
		{
			get { return CodeValue; }
		}

		public override string OriginalDisplayName =>
			IoC.LanguageIsEnglish ? "Conveyor drive" : "Привод конвейера";

		public override ImageSource IconSource =>
			UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/conveyor_drive_16.png", UriKind.RelativeOrAbsolute);

		public override void OnRender(DrawingContext ctx)
		{
			double outBorder = 4.5;

			if (CheckRibProperties && RibItem != null)
			{
				// Half the rib thickness in symbol units less a 0.5 margin, capped at 4.5. For
				// example, thickness 8 with both scales 1 gives 4 - 0.5 = 3.5.
				double maxOutBorder = RibItem.Rib.Thickness / 2 / RibItem.Scale / Scale - 0.5;
				outBorder = Math.Min(outBorder, maxOutBorder);
			}
			else
			{
				// With -2.5 the box spans y from -2.5 to 2.5, which centres it on the line.
				outBorder = -2.5;
			}

			Pen penBlack = RibItemTemplateBase.RenderCache.Pen(RibItemTemplateBase.RenderCache.SolidColorBrush(Colors.Black, 1), 1);

			ctx.DrawRectangle(Brushes.White, penBlack, new Rect(-12.5, -outBorder - 5, 25, 5));
			// The diagonal runs from the box's edge at y = -outBorder to the opposite corner at y
			// = -outBorder - 5.
			ctx.DrawLine(penBlack, new Point(-12.5, -outBorder), new Point(12.5, -outBorder - 5));
		}

		public override Rect Perimeter()
		{
			return new Rect(-12.5, -5, 25, 10);
		}

		public override bool HasPropertyEnabled(string propertyName)
		{
			if (IsDisabled) return false;
			if (propertyName == RibItemTemplateBase.IsAlignedAlongSegmentProperty) return true;
			return base.HasPropertyEnabled(propertyName);
		}
	}
}
