/*
 * Draws the turn chamber's vector icon. A static constructor builds two shared geometries once: an
 * arc, and a small arrowhead at the arc's left end. OnRender then draws a white circle of radius
 * 10 with a red outline and puts both geometries on top of it. The class also returns fixed order,
 * scale and code values, an icon image, and Russian or English names.
 */
using System;
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;


namespace BRASAREX.TurnChamber
{
	class UTurnCamera : RibItemTemplateBase
	{
		#region Icon
		// -------------------- Icon
		// pictogram: Camera
		private static readonly StreamGeometry GeometryArc = new StreamGeometry();
		private static readonly StreamGeometry GeometryArrow = new StreamGeometry();
		/// <summary>
		/// Both geometries are built and frozen here only once, which makes them read-only so every
		/// instance can share them.
		/// </summary>
		static UTurnCamera()
		{
			using (StreamGeometryContext ctx = GeometryArc.Open())
			{
				// The arc is an open, unfilled figure from x = -6.5 to 6.5. Its Bezier control
				// points at y = -8 lift the midpoint to 0.75 × -8 = -6, above the centre.
				ctx.BeginFigure(new Point(-6.5d, 0d), false, false);
				ctx.BezierTo(new Point(-4.5d, -8d), new Point(4.5d, -8d), new Point(6.5d, 0d), true, true);
			}
			GeometryArc.Freeze();
			using (StreamGeometryContext ctx = GeometryArrow.Open())
			{
				// The arrowhead is a closed, filled triangle with corners (-6.5,0), (-6.5,-4.5)
				// and (-3,-2.5), placed on the arc's left endpoint.
				ctx.BeginFigure(new Point(-6.5d, 0d), true, true);
				ctx.LineTo(new Point(-6.5d, -4.5d), true, true);
				ctx.LineTo(new Point(-3d, -2.5d), true, true);
				ctx.LineTo(new Point(-6.5d, 0d), true, true);
			}
			GeometryArrow.Freeze();
		}
		// -------------------- Icon
		#endregion


		public override double OrderIndex { get { return 2017; } }
		public override double Scale { get { return 1.512; } }


		public override void OnRender(DrawingContext ctx)
		{
			Brush strokeBrush = RenderCache.SolidColorBrush(Colors.Red, 1d);
			Pen pen = RenderCache.Pen(strokeBrush, 1d);



			ctx.DrawEllipse(Brushes.White, pen, new Point(0, 0), 10d, 10d);
			Brush storkeBrushTurn = RenderCache.SolidColorBrush(Colors.Black, 1d);
			Pen storkePen = RenderCache.Pen(storkeBrushTurn, 1d);
			// The arc is drawn after the circle so it lies on top. It was built unfilled, so the
			// white brush has no effect and only its black stroke shows.
			ctx.DrawGeometry(Brushes.White, storkePen, GeometryArc);
			ctx.DrawGeometry(storkeBrushTurn, storkePen, GeometryArrow);

		}


		public override bool HasPropertyEnabled(string propertyName)
		{
			// A disabled item reports every property as disabled, and this check runs before
			// IsGeneralPurposeProperty is forced on. Any other name falls through to the base
			// rule.
			if (IsDisabled)
				return false;
			if (propertyName == IsGeneralPurposeProperty)
				return true;
			return base.HasPropertyEnabled(propertyName);
		}

		public override IRibItemTemplate Copy()
		{
			// Returns a fresh instance, since the shown class declares no instance fields to carry
			// over.
			return new UTurnCamera();
		}
		
		public override int Code { get { return 38; } }

		public override string OriginalDisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Turn chamber" : "Камера разворота"; }
		}

		public override string CategoryName
		{
			get { return IoC.Language.Text(CommonUITextModule.CommonId); }
		}

		public override Guid? CreationModeId { get { return GeneralObjectDisplayModeId; } }

		public override System.Windows.Media.ImageSource IconSource
		{
			get { return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a38.png", UriKind.RelativeOrAbsolute); }
		}
	}
}
