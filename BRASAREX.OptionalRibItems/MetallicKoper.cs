/*
 * Defines the metal headframe rib item template. It is visible only while the pithead display mode
 * set in the static constructor is enabled in the scene, and it is created under that mode. A
 * frozen geometry, built once, holds the 12.5 by 30 tower outline and two horizontal dividers.
 * OnRender fills it white, then adds crossed braces in each panel, two struts to the right and a
 * pulley circle at the top corner.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{
	internal class MetallicKoper : RibItemTemplateBase
	{

		/// <summary>
		/// Holds the same Guid value as TowerKoper.DisplayPitheadModeId, so one display mode shows
		/// and hides both headframe templates.
		/// </summary>
		public static readonly Guid DisplayPitheadModeId;
        private static readonly StreamGeometry Geometry;

		static MetallicKoper()
		{
			DisplayPitheadModeId = new Guid("4ed7f090-9b37-4777-96cd-392be786c302");
			Geometry = new StreamGeometry();
			var ctx = Geometry.Open();
			ctx.BeginFigure(new Point(-12.5, -15),
				true,
				true);
			ctx.LineTo(new Point(0.0, -15), true, true);
			ctx.LineTo(new Point(0.0, 15), true, true);
			ctx.LineTo(new Point(-12.5, 15), true, true);


			// The divider figures are neither filled nor closed, so they add only the lines at y
			// -5 and y 5 that split the rectangle into three panels.
			ctx.BeginFigure(new Point(-12.5, -5),
				false,
				false);
			ctx.LineTo(new Point(0.0, -5), true, true);

			ctx.BeginFigure(new Point(-12.5, 5), false,
				false);
			ctx.LineTo(new Point(0, 5), true, true);
			ctx.Close();
			Geometry.Freeze();

		}

		public override double OrderIndex
		{
			get
			{
				return 2001.0;
			}
		}

		public override double Scale
		{
			get
			{
				return 2 * 1.512;
			}
		}

		public override bool IsVisible
		{
			get
			{
				if (!IoC.Scene.HasDisplayModeEnabled(DisplayPitheadModeId))
				{
					return false;
				}
				return base.IsVisible;
			}
		}

		public override void OnRender(DrawingContext ctx)
		{
			Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 0.5, PenLineCap.Round, PenLineCap.Round);
			ctx.DrawGeometry(Brushes.White, pen, Geometry);
			// Each pair of diagonals crosses one panel: the top runs y -15 to -5, the middle -5 to
			// 5 and the bottom 5 to 15.
			ctx.DrawLine(pen, new Point(-12.5, -15), new Point(0, -5));
			ctx.DrawLine(pen, new Point(0, -15), new Point(-12.5, -5));
			ctx.DrawLine(pen, new Point(-12.5, -5), new Point(0, 5));
			ctx.DrawLine(pen, new Point(0, -5), new Point(-12.5, 5));

			ctx.DrawLine(pen, new Point(-12.5, 15), new Point(0, 5));
			ctx.DrawLine(pen, new Point(0, 15), new Point(-12.5, 5));


			// Two struts run from the top right corner down to x 7.5 and x 12.5 at the base, and
			// the 2.5-radius circle drawn last sits over their shared start.
			ctx.DrawLine(pen, new Point(0, -15), new Point(7.5, 15));
			ctx.DrawLine(pen, new Point(0, -15), new Point(12.5, 15));

			ctx.DrawEllipse(Brushes.White, pen, new Point(0, -15), 2.5, 2.5);
		}

		public override bool HasPropertyEnabled(string propertyName)
		{
			return base.HasPropertyEnabled(propertyName);
		}

		public override IRibItemTemplate Copy()
		{
			return new MetallicKoper();
		}

		public override Rect Perimeter()
		{
			// Covers x -13.5 to 13.5 and y -18.5 to 17, which encloses the drawn extent of x -12.5
			// to 12.5 and y -17.5 to 15.
			return new Rect(-12.5 - 1, -18.5, 27, 35.5);
		}

		public override bool GOST
		{
			get
			{
				return true;
			}
		}

		public override int Code
		{
			get
			{
				return 19;
			}
		}

		public override string OriginalDisplayName
		{
			get
			{
				return "Копер металлический";
			}
		}

		public override string CategoryName
		{
			get
			{
				return IoC.Language.Text(CommonUITextModule.CommonId);
			}
		}

		public override Guid? CreationModeId
		{
			get
			{
				return DisplayPitheadModeId;
			}
		}

		public override ImageSource IconSource
		{
			get
			{
				return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a19.png", UriKind.RelativeOrAbsolute);
			}
		}
	}

}
