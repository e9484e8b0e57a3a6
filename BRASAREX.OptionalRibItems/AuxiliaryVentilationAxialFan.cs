/*
 * Defines the rib item template for a stationary axial fan, drawn as a white circle of radius 10
 * with a filled black circle of radius 7 inside, both centred on the item origin. Perimeter
 * matches the outer circle's 20 by 20 box. The template is created under the fan display mode,
 * with the fan and segment-alignment properties enabled.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{
	internal class AuxiliaryVentilationAxialFan : RibItemTemplateBase
	{

		public override double OrderIndex
		{
			get
			{
				return 4.0;
			}
		}

		public override double Scale
		{
			get
			{
				return 1.512;
			}
		}

		public override int Code
		{
			get
			{
				return 17;
			}
		}

		public override string OriginalDisplayName
		{
			get
			{
				return "Вентилятор стационарный осевой";
			}
		}

		public override void OnRender(DrawingContext ctx)
		{
			Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 1);
			ctx.DrawEllipse(Brushes.White, pen, new Point(), 10, 10);
			ctx.DrawEllipse(Brushes.Black, null, new Point(), 7, 7);
		}

		public override Rect Perimeter()
		{
			// Centred at the origin with half-width 10, matching the outer ellipse radius in
			// OnRender; the 1-unit pen stroke reaches half a unit beyond it.
			return new Rect(-10.0, -10.0, 20.0, 20.0);
		}

		public override bool GOST
		{
			get
			{
				return true;
			}
		}

		public override string CategoryName
		{
			get
			{
				return IoC.Language.Text(CommonUITextModule.FansId);
			}
		}

		public override IRibItemTemplate Copy()
		{
			return new AuxiliaryVentilationAxialFan();
		}

		public override Guid? CreationModeId
		{
			get
			{
				return RibItemTemplateBase.FanDisplayModeId;
			}
		}

		public override ImageSource IconSource
		{
			get
			{
				return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a17.png", UriKind.RelativeOrAbsolute);
			}
		}

		public override bool HasPropertyEnabled(string propertyName)
		{
			// A disabled template exposes nothing; otherwise the fan and along-segment alignment
			// flags are forced on, and any other name defers to the base.
			if (IsDisabled)
			{
				return false;
			}
			if (propertyName == RibItemTemplateBase.IsFanProperty)
			{
				return true;
			}
			if (propertyName == RibItemTemplateBase.IsAlignedAlongSegmentProperty)
			{
				return true;
			}
			return base.HasPropertyEnabled(propertyName);
		}
	}

}
