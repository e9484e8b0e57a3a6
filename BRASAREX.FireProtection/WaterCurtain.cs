/*
 * Draws the water curtain symbol. A static constructor builds three arrows into one frozen
 * geometry. OnRender draws a white circle, a 10 by 30 rectangle outline and then the arrows, all
 * near the origin. Creation and visibility depend on DisplayCoalFireProtectionMode, and segment
 * alignment is an enabled property.
 */
using System;
using System.Windows;
using System.Windows.Media;    
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection
{
	internal class WaterCurtain : RibItemTemplateBase
	{
		private static readonly StreamGeometry ArrowsGeometry;

		/// <summary>
		/// These are the rectangle's half sizes and the arrow dimensions. The arrows start on the
		/// rectangle's right edge, at x = RectHalfWidth = 5.
		/// </summary>
		const double RectHalfHeight = 15.0;
		const double RectHalfWidth = 5.0;		
		const double ArrowLength = 15.0;
		const double ArrowCapWidth = 3.0;
		const double ArrowCapHalfHeight = 2.0;


		static WaterCurtain()
		{
			ArrowsGeometry = new StreamGeometry();
			using (var gc = ArrowsGeometry.Open())
			{
				// y starts at -(15 - 2 - 1) = -12 and steps by the same 12, so the three arrows
				// sit at y = -12, 0 and 12.
				double y = -(RectHalfHeight - ArrowCapHalfHeight - 1.0); 
				for (int i = 0; i < 3; i++)
				{
					// Each arrow is one open figure: a shaft from x 5 to 17, then a cap from (17,
					// y-1) to the tip (20, y) and on to (17, y+1). The cap's height of 2 is fixed
					// here, and ArrowCapHalfHeight only affects the spacing.
					gc.BeginFigure(new Point(RectHalfWidth, y), true, false);
					gc.LineTo(new Point(RectHalfWidth + ArrowLength - ArrowCapWidth, y), true, false);
					gc.LineTo(new Point(RectHalfWidth + ArrowLength - ArrowCapWidth, y - 1), true, false);
					gc.LineTo(new Point(RectHalfWidth + ArrowLength, y), true, false);
					gc.LineTo(new Point(RectHalfWidth + ArrowLength - ArrowCapWidth, y + 1), true, false);
					gc.LineTo(new Point(RectHalfWidth + ArrowLength - ArrowCapWidth, y), true, false);

					y += RectHalfHeight - ArrowCapHalfHeight - 1.0;
				}
			}
			ArrowsGeometry.Freeze();
		}


		public override bool HasPropertyEnabled(string propertyName)
		{
			// A disabled template reports every property as off. Otherwise
			// IsAlignedAlongSegmentProperty is on and any other name goes to the base class.
			if (IsDisabled)
				return false;

			if (propertyName == IsAlignedAlongSegmentProperty)
			{
				return true;
			}

			return base.HasPropertyEnabled(propertyName);
		}


		public override void OnRender(DrawingContext ctx)
		{
			Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black, 1.0), 1.0);
			// The circle is centred at (-5,0) with radius 10, so it spans x -15 to 5. It is filled
			// white first, and the rectangle outline drawn next lies on top of it.
			ctx.DrawEllipse(Brushes.White, pen, new Point(-RectHalfWidth, 0), 2 * RectHalfWidth, 2 * RectHalfWidth);
			// A Rect built from two corner points normalises them, giving x -5 to 5 and y -15 to
			// 15. The null brush means only the outline is drawn.
			ctx.DrawRectangle(null, pen, new Rect(new Point(-RectHalfWidth, RectHalfHeight), new Point(RectHalfWidth, -RectHalfHeight)));
			ctx.DrawGeometry(Brushes.White, pen, ArrowsGeometry);
		}


		
		

		
		public override Rect Perimeter()
		{			
			// A 30 by 30 box centred on the origin, from -15 to 15 on both axes.
			return new Rect(-RectHalfHeight, -RectHalfHeight, RectHalfHeight * 2, RectHalfHeight * 2);
		}

		
		public override double Scale
		{
			get
			{
				return 1.512;
			}
		}


		public override IRibItemTemplate Copy()
		{
			return new WaterCurtain();
		}

		
		public override int Code { get { return 49;  } }

		public override bool GOST
		{
			get
			{
				return true;
			}
		}

		public override string OriginalDisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
					return "Установка оросительная, дренчерная, водяной завесы автоматическая";
				else
					return "Water screen";
			}
		}

		public override string CategoryName
		{
			get
			{
				return IoC.Language.Text(FireProtectionText.FireProtectionId);
			}
		}

		public override Guid? CreationModeId
		{
			get
			{
				return DisplayCoalFireProtectionMode.ModeId;
			}
		}

		public override ImageSource IconSource
		{
			get
			{
				return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/water_screen_16.png", UriKind.RelativeOrAbsolute);
			}
		}

		public override bool IsVisible
		{
			get
			{
				// The symbol is hidden whenever the coal fire-protection display mode is off, and
				// base.IsVisible is then not evaluated.
				return IoC.Scene.HasDisplayModeEnabled(DisplayCoalFireProtectionMode.ModeId) && base.IsVisible;
			}
		}
	}
}
