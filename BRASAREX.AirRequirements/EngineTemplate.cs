/*
 * Defines a template that paints a fixed multi-part icon and identifies itself by a code held in a
 * public static field. The static constructor parses five paths, each into a frozen
 * GeometryDrawing with its own brush. It stacks them in a DrawingGroup and freezes it. OnRender
 * draws that shared group, Copy creates a new instance, and Value returns the engine id for the
 * component type property.
 */
using BRASAREX.WelmeRen.Common;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.AirRequirements
{
	internal class EngineTemplate : AirComponentTemplate
	{
		/// <summary>
		/// Public and writable, and Code reads it on every call, so assigning it changes the code
		/// reported by all instances.
		/// </summary>
		public static int ItemCode = 127;

		private static DrawingGroup _drawing;

		static EngineTemplate()
		{
			_drawing = new DrawingGroup();
			GeometryDrawing gd2 = new GeometryDrawing();
			gd2.Brush = System.Windows.Media.Brushes.White;
			gd2.Pen = IoC.RenderCache.Pen(System.Windows.Media.Brushes.Black, 0.5);
			Geometry pg3 = System.Windows.Media.Geometry.Parse("F1 M -8.00635e-007,-10C 5.52285,-10 10,-5.52285 10,1.90735e-006C 10,5.52285 5.52285,10 -8.00635e-007,10C -5.52285,10 -10,5.52285 -10,1.90735e-006C -10,-5.52285 -5.52285,-10 -8.00635e-007,-10 Z");
			gd2.Geometry = pg3;
			gd2.Freeze();
			_drawing.Children.Add(gd2);
			GeometryDrawing gd4 = new GeometryDrawing();
			// The fill brush and pen come from IoC.RenderCache, built from an RGB colour at full
			// opacity; the pen here is thinner (0.1) than the outer outline.
			gd4.Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb(218, 165, 32), 1);
			gd4.Pen = IoC.RenderCache.Pen(System.Windows.Media.Brushes.Black, 0.1);
			Geometry pg5 = System.Windows.Media.Geometry.Parse("F1 M 9.55496,-2C 9.68286,-1.35378 9.75,-0.684931 9.75,0C 9.75,0.684931 9.68286,1.35378 9.55497,2L 1.5,2L 1.5,-2L 9.55496,-2 Z");
			gd4.Geometry = pg5;
			gd4.Freeze();
			_drawing.Children.Add(gd4);
			GeometryDrawing gd6 = new GeometryDrawing();
			gd6.Brush = System.Windows.Media.Brushes.Black;
			// A black disc of radius 3 centred at (6, 0); the gray radius-1 disc added next has
			// the same centre and paints on top of it.
			Geometry pg7 = System.Windows.Media.Geometry.Parse("F1 M 6,-3C 7.65686,-3 9,-1.65685 9,1.90735e-006C 9,1.65685 7.65686,3 6,3C 4.34315,3 3,1.65685 3,1.90735e-006C 3,-1.65685 4.34315,-3 6,-3 Z");
			gd6.Geometry = pg7;
			gd6.Freeze();
			_drawing.Children.Add(gd6);
			GeometryDrawing gd8 = new GeometryDrawing();
			gd8.Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb(169, 169, 169), 1);
			Geometry pg9 = System.Windows.Media.Geometry.Parse("F1 M 6,-1C 6.55229,-1 7,-0.552286 7,0C 7,0.552286 6.55228,1 6,1C 5.44772,1 5,0.552286 5,0C 5,-0.552286 5.44771,-1 6,-1 Z");
			gd8.Geometry = pg9;
			gd8.Freeze();
			_drawing.Children.Add(gd8);
			GeometryDrawing gd10 = new GeometryDrawing();
			gd10.Brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb(100, 100, 100), 1);
			Geometry pg11 = System.Windows.Media.Geometry.Parse("F1 M -1,-0.500002C -0.3276,-0.500002 0.241466,-0.0575771 0.431971,0.552048L 1.10677,1.60938L 1.10677,2.04688L -0.399916,2.37515C -0.583677,2.45545 -0.786636,2.5 -1,2.5C -1.51321,2.5 -1.96623,2.24226 -2.23667,1.84916C -2.47188,1.94636 -2.72968,1.99999 -3,1.99999C -3.78198,1.99999 -4.45914,1.5512 -4.78798,0.897141L -5.5,0.999998C -6.88071,0.999998 -8,-0.119291 -8,-1.50001C -8,-2.88072 -6.88071,-4.00001 -5.5,-4.00001C -4.29031,-4.00001 -3.28129,-3.14082 -3.04989,-1.9994L -3,-2.00001C -2.06761,-2.00001 -1.28425,-1.36199 -1.06268,-0.498716L -1,-0.500002 Z");
			gd10.Geometry = pg11;
			gd10.Freeze();
			_drawing.Children.Add(gd10);
			// Freezing after the last child is added makes the complete group immutable and
			// shareable across instances.
			_drawing.Freeze();
		}

		public override IRibItemTemplate Copy()
		{
			return new EngineTemplate();
		}

		public override int Code
		{
			get
			{
				// Reads the static field rather than a constant, so the value can differ from its
				// initial 127.
				return ItemCode;
			}
		}

		public override void OnRender(DrawingContext ctx)
		{
			ctx.DrawDrawing(_drawing);
		}

		public override object Value(string propertyName)
		{
			if (propertyName == RibItemTemplateBase.AirComponentTypeProperty)
			{
				return Engine.IdValue;
			}
			return base.Value(propertyName);
		}
	}
}
