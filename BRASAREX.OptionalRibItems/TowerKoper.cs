/*
 * Defines the tower headframe rib item template, visible only while the pithead display mode is
 * enabled and created under that mode, whose Guid it shares with MetallicKoper. The static
 * constructor builds a geometry of two filled outlines: a 12.5 by 30 tower body and a 12.5 by 10
 * annex at its lower right. OnRender fills it white and adds five horizontal lines across the
 * tower plus one across the annex. Scale is twice 1.512, as for the metal headframe.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{
	internal class TowerKoper : RibItemTemplateBase
	{
		public static readonly Guid DisplayPitheadModeId;
        private static readonly StreamGeometry Geometry;

		static TowerKoper()
		{
			DisplayPitheadModeId = new Guid("4ed7f090-9b37-4777-96cd-392be786c302");
			Geometry = new StreamGeometry();
			var ctx = Geometry.Open();
			// The tower body spans x -12.5 to 0 and y -15 to 15; the second figure spans x 0 to
			// 12.5 and y 5 to 15, sharing the tower's right edge.
			ctx.BeginFigure(new Point(-12.5, -7.5 - 7.5),
				true,
				true);
			ctx.LineTo(new Point(0.0, -7.5 - 7.5), true, true);
			ctx.LineTo(new Point(0.0, 15), true, true);
			ctx.LineTo(new Point(-12.5, 15), true, true);
			ctx.BeginFigure(new Point(0, 5), true, true);
			ctx.LineTo(new Point(12.5, 5), true, true);
			ctx.LineTo(new Point(12.5, 15), true, true);
			ctx.LineTo(new Point(0, 15), true, true);
			ctx.Close();
		}

		public override double OrderIndex
		{
			get
			{
				return 2002.0;
			}
		}

		public override bool IsVisible
		{
			get
			{
				// The display mode check comes first, so a disabled mode hides the item whatever
				// the base visibility reports.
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
			// Lines at y -10, -5, 0, 5 and 10 divide the tower into six bands, each 5 units high;
			// the last line continues the y 10 level across the annex.
			ctx.DrawLine(pen, new Point(-12.5, -5 - 5), new Point(0, -5 - 5));
			ctx.DrawLine(pen, new Point(-12.5, -5), new Point(0, -5));
			ctx.DrawLine(pen, new Point(-12.5, 0), new Point(0, 0));
			ctx.DrawLine(pen, new Point(-12.5, 5), new Point(0, 5));
			ctx.DrawLine(pen, new Point(-12.5, 5 + 5), new Point(0, 5 + 5));
			ctx.DrawLine(pen, new Point(12.5, 5 + 5), new Point(0, 5 + 5));
		}

		public override bool HasPropertyEnabled(string propertyName)
		{
			return base.HasPropertyEnabled(propertyName);
		}

		public override Rect Perimeter()
		{
			// Covers x -13.5 to 13.5 and y -16 to 16, one unit beyond the drawn shapes on every
			// side.
			return new Rect(-12.5 - 1, -7.5 - 8.5, 27, 32);
		}

		public override IRibItemTemplate Copy()
		{
			return new TowerKoper();
		}

		public override int Code
		{
			get
			{
				return 26;
			}
		}

		public override string OriginalDisplayName
		{
			get
			{
				return "Копер башенный";
			}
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
				return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a26.png", UriKind.RelativeOrAbsolute);
			}
		}

		public override double Scale
		{
			get
			{
				return 2 * 1.512;
			}
		}
	}

}
