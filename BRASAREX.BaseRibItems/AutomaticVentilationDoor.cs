/*
 * Defines the shared behaviour of automatic ventilation doors. Subclasses supply the material
 * brush, code, name, icon and physical values. This class draws the common symbol, sizes its
 * bounding box from the rib, enables the seal and automatic-door properties, and reports one fixed
 * air component type. The letter glyph inside the symbol's circle is built once, in the static
 * constructor, and shared by every instance.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
	abstract class AutomaticVentilationDoor : RibItemTemplateBase
	{
		/// <summary>
		/// Returned by Value for AirComponentTypeProperty. The subclasses pass that name through to
		/// base, so they all report this id.
		/// </summary>
		public static readonly Guid AirComponentTypeId = new Guid("d209904a-82f4-4bd3-b671-b96264e0e894");
		private static readonly StreamGeometry LetterGeometry = new StreamGeometry();

		/// <summary>
		/// Builds two open, unfilled strokes: an inverted V from (11,5) through (15,-5) to (19,5),
		/// and a crossbar at y = 2. Both sit inside the circle of radius 10 centred at (15,0) that
		/// OnRender draws. Freezing makes the shared geometry read-only, so all instances can draw
		/// it.
		/// </summary>
		static AutomaticVentilationDoor()
		{
			using (StreamGeometryContext ctx = LetterGeometry.Open())
			{
				ctx.BeginFigure(new Point(11, 5), false, false);
				ctx.LineTo(new Point(15, -5), true, false);
				ctx.LineTo(new Point(19, 5), true, false);

				ctx.BeginFigure(new Point(12, 2), false, false);
				ctx.LineTo(new Point(18, 2), true, false);
			}
			LetterGeometry.Freeze();
		}

		protected AutomaticVentilationDoor()
		{
			// The abstract MaterialBrush is called from the base constructor, so overrides must
			// not rely on subclass instance state. The subclasses' static brush fields are already
			// initialized at this point.
			MaterialBrush.Freeze();
		}

		public override double Scale
		{
			get { return 1.512; }
		}

		protected abstract Brush MaterialBrush { get; }

		public override bool GOST { get { return true; } }
		
        public override void OnRender(DrawingContext ctx)
		{
			var doorThickness = RibThickness();
			var thickPen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 3);
			var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black));

            // The thick stroke is at x = 0. The short line from x = 0 to 5 meets the circle's left
            // edge, because the circle is centred at x = 15 with radius 10.
            ctx.DrawLine(thickPen, new Point(0, doorThickness/2 + 10), new Point(0, -doorThickness/2 - 10));
			ctx.DrawLine(pen, new Point(0, 0), new Point(5, 0));
			// The white fill keeps anything drawn earlier at that spot from showing through the
			// glyph.
			ctx.DrawEllipse(Brushes.White, pen, new Point(15, 0), 10, 10);
			ctx.DrawGeometry(null, pen, LetterGeometry);

			// The material rectangles span x = -10 to -1.5, left of the thick stroke, one beyond
			// each face of the rib.
			ctx.DrawRectangle(MaterialBrush, null, new Rect(-10, -doorThickness/2 - 10, 8.5, 10));
			ctx.DrawRectangle(MaterialBrush, null, new Rect(-10, doorThickness/2, 8.5, 10));
			
            ctx.DrawLine(pen, new Point(-10.5, doorThickness/2 + 9.5), new Point(0, doorThickness/2 + 9.5));
			ctx.DrawLine(pen, new Point(-10.5, -doorThickness/2 - 9.5), new Point(0, -doorThickness/2 - 9.5));
			ctx.DrawLine(pen, new Point(-10, doorThickness/2 + 9.5), new Point(-10, doorThickness/2));
			ctx.DrawLine(pen, new Point(-10, -doorThickness/2 - 9.5), new Point(-10, -doorThickness/2));
		}
		
		public override Rect Perimeter()
		{
			if (RibItem == null || RibItem.Rib == null)
				return base.Perimeter();

			double adoorThickness = RibItem.Rib.Thickness * 2.0 / Scale / (2.0 * RibItem.Scale);
			// The thickness is derived as Thickness / (1.512 * RibItem.Scale). The box runs from x
			// = -7.5 to 30 (width 37.5) so that it takes in the circle, which reaches x = 25.
			return new Rect(-7.5, -adoorThickness / 2 - 10, 37.5, adoorThickness + 20);
		}

		public override string CategoryName
		{
			get { return IoC.Language.Text(CommonUITextModule.SealsId); }
		}

		public override Guid? CreationModeId
		{
			// Перемычки рисуются на специальном слое
			get { return BulkheadDisplayModeId; }
		}
		
        public override bool HasPropertyEnabled(string propertyName)
		{
			// Disabled items enable nothing. Otherwise the four door properties are enabled and
			// every other name is decided by the base.
			if (IsDisabled)
				return false;

			if (propertyName == IsAlignedAlongSegmentProperty)
			{
				return true;
			}
			if (propertyName == IsBulkheadProperty)
			{
				return true;
            }
			if (propertyName == IsSealProperty)
			{
				return true;
            }
            if (propertyName == IsAutomaticDoorProperty)
            {
                return true;
			}
			return base.HasPropertyEnabled(propertyName);
		}
		
        public override object Value(string propertyName)
		{
			if (propertyName == AirComponentTypeProperty)
			{
				return AirComponentTypeId;
			}

			return base.Value(propertyName);
		}
	}
}
