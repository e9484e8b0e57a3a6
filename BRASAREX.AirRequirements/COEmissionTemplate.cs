/*
 * Defines a component template with a fixed icon built from three frozen geometry drawings. The
 * static constructor builds them once: a white outlined disc and two black shapes. It collects
 * them into a shared DrawingGroup and freezes it. OnRender draws that group, Copy returns a new
 * instance using the same static drawing, and Value maps the component type property to the
 * emission id while deferring other names to the base.
 */
using BRASAREX.WelmeRen.Common;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.AirRequirements
{
	internal class COEmissionTemplate : AirComponentTemplate
	{
		private static DrawingGroup _drawing;

		/// <summary>
		/// Parsing happens here, once for the type, rather than in OnRender on every paint.
		/// </summary>
		static COEmissionTemplate()
		{
			_drawing = new DrawingGroup();
			GeometryDrawing gd2 = new GeometryDrawing();
			gd2.Brush = System.Windows.Media.Brushes.White;
			gd2.Pen = IoC.RenderCache.Pen(System.Windows.Media.Brushes.Black, 0.5);
			// A radius-10 circle around the origin; the two later shapes sit inside it and paint
			// over it because they are added afterwards.
			Geometry pg3 = System.Windows.Media.Geometry.Parse("F1 M -8.00635e-007,-10C 5.52285,-10 10,-5.52285 10,1.90735e-006C 10,5.52285 5.52285,10 -8.00635e-007,10C -5.52285,10 -10,5.52285 -10,1.90735e-006C -10,-5.52285 -5.52285,-10 -8.00635e-007,-10 Z");
			gd2.Geometry = pg3;
			gd2.Freeze();
			_drawing.Children.Add(gd2);
			GeometryDrawing gd4 = new GeometryDrawing();
			gd4.Brush = System.Windows.Media.Brushes.Black;
			Geometry pg5 = System.Windows.Media.Geometry.Parse("F1 M -1.29996,4.53318L -2.91448,4.53318C -3.42002,4.53318 -3.87174,4.3443 -4.26965,3.96653C -4.66755,3.58877 -4.8665,3.12976 -4.8665,2.5895L -4.8665,-2.58949C -4.8665,-3.10753 -4.67831,-3.56099 -4.30194,-3.94986C -3.92556,-4.33874 -3.46308,-4.53318 -2.91448,-4.53318L -1.29996,-4.53318C -1.22218,-4.53318 -1.14857,-4.49776 -1.07913,-4.42693C -1.00969,-4.3561 -0.974967,-4.28041 -0.974967,-4.19986C -0.974967,-4.1193 -1.00274,-4.04361 -1.0583,-3.97278C -1.11385,-3.90195 -1.19371,-3.86653 -1.29787,-3.86653L -2.90407,-3.86653C -3.261,-3.86653 -3.5662,-3.74292 -3.81966,-3.49571C -4.07312,-3.2485 -4.19986,-2.94226 -4.19986,-2.57699L -4.19986,2.577C -4.19986,2.92976 -4.07312,3.23288 -3.81966,3.48634C -3.5662,3.73981 -3.261,3.86654 -2.90407,3.86654L -1.29787,3.86654C -1.2201,3.86654 -1.14684,3.90195 -1.07809,3.97278C -1.00934,4.04362 -0.974967,4.11931 -0.974967,4.19986C -0.974967,4.28041 -1.00309,4.3561 -1.05934,4.42693C -1.11559,4.49776 -1.19579,4.53318 -1.29996,4.53318 Z");
			gd4.Geometry = pg5;
			gd4.Freeze();
			_drawing.Children.Add(gd4);
			GeometryDrawing gd6 = new GeometryDrawing();
			gd6.Brush = System.Windows.Media.Brushes.Black;
			// Two figures under the nonzero fill rule (F1): the inner one leaves a hole only if it
			// winds opposite to the outer one.
			Geometry pg7 = System.Windows.Media.Geometry.Parse("F1 M 4.8665,2.5895C 4.8665,3.12142 4.67692,3.57835 4.29777,3.96028C 3.91861,4.34221 3.4596,4.53318 2.92073,4.53318L 2.27284,4.53318C 1.77702,4.53318 1.32981,4.34534 0.931217,3.96966C 0.53262,3.59398 0.333321,3.13392 0.333321,2.5895L 0.333321,-2.58949C 0.333321,-3.10753 0.520815,-3.56099 0.895802,-3.94986C 1.27079,-4.33874 1.7298,-4.53318 2.27284,-4.53318L 2.92073,-4.53318C 3.44988,-4.53318 3.90646,-4.3443 4.29048,-3.96653C 4.67449,-3.58876 4.8665,-3.12975 4.8665,-2.58949L 4.8665,2.5895 Z M 4.19986,2.577L 4.19986,-2.57699C 4.19986,-2.92976 4.07416,-3.23287 3.82278,-3.48634C 3.5714,-3.7398 3.26933,-3.86653 2.91657,-3.86653L 2.277,-3.86653C 1.92424,-3.86653 1.62321,-3.74084 1.37391,-3.48946C 1.12461,-3.23808 0.999965,-2.93393 0.999965,-2.57699L 0.999965,2.577C 0.999965,2.9256 1.12878,3.22767 1.38641,3.48322C 1.64404,3.73876 1.9409,3.86654 2.277,3.86654L 2.91657,3.86654C 3.261,3.86654 3.56099,3.74397 3.81653,3.49884C 4.07208,3.25371 4.19986,2.94643 4.19986,2.577 Z");
			gd6.Geometry = pg7;
			gd6.Freeze();
			_drawing.Children.Add(gd6);
			// Freezing the group after all children are added makes the whole tree immutable and
			// shareable.
			_drawing.Freeze();
		}

		public override IRibItemTemplate Copy()
		{
			// Returns a default instance; there is no per-instance drawing state to carry over.
			return new COEmissionTemplate();
		}

		public override int Code
		{
			get
			{
				return 126;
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
				// Returned only for the component type property; every other name, or null, goes
				// to the base class.
				return COEmission.IdValue;
			}
			return base.Value(propertyName);
		}
	}
}
