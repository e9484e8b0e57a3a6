/*
 * Defines a template that draws a fixed icon for its component and answers the air component type
 * query. The static constructor parses four paths once and freezes each resulting GeometryDrawing.
 * It puts them in one DrawingGroup and freezes that group too. All instances share it through
 * OnRender, and Copy only creates a new object. Code gives a fixed identifier, and Value returns
 * the emission type id for one property name and defers everything else to the base class.
 */
using BRASAREX.WelmeRen.Common;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.AirRequirements
{
	internal class CO2EmissionTemplate : AirComponentTemplate
	{
		private static DrawingGroup _drawing;

		/// <summary>
		/// Executes once per process, before the first instance or static access, so every copy
		/// paints the same prebuilt group.
		/// </summary>
		static CO2EmissionTemplate()
		{
			_drawing = new DrawingGroup();
			GeometryDrawing gd2 = new GeometryDrawing();
			gd2.Brush = System.Windows.Media.Brushes.White;
			// The 0.5-wide black pen outlines the white disc; the glyph shapes below get a fill
			// only.
			gd2.Pen = IoC.RenderCache.Pen(System.Windows.Media.Brushes.Black, 0.5);
			Geometry pg3 = System.Windows.Media.Geometry.Parse("F1 M -8.00635e-007,-10C 5.52285,-10 10,-5.52285 10,1.90735e-006C 10,5.52285 5.52285,10 -8.00635e-007,10C -5.52285,10 -10,5.52285 -10,1.90735e-006C -10,-5.52285 -5.52285,-10 -8.00635e-007,-10 Z");
			gd2.Geometry = pg3;
			// A frozen Freezable cannot be changed, which is what makes sharing this static object
			// between instances valid.
			gd2.Freeze();
			_drawing.Children.Add(gd2);
			GeometryDrawing gd4 = new GeometryDrawing();
			gd4.Brush = System.Windows.Media.Brushes.Black;
			Geometry pg5 = System.Windows.Media.Geometry.Parse("F1 M -2.29996,4.53318L -3.91448,4.53318C -4.42002,4.53318 -4.87174,4.3443 -5.26965,3.96653C -5.66755,3.58877 -5.8665,3.12976 -5.8665,2.5895L -5.8665,-2.58949C -5.8665,-3.10753 -5.67831,-3.56099 -5.30194,-3.94986C -4.92556,-4.33874 -4.46308,-4.53318 -3.91448,-4.53318L -2.29996,-4.53318C -2.22218,-4.53318 -2.14857,-4.49776 -2.07913,-4.42693C -2.00969,-4.3561 -1.97497,-4.28041 -1.97497,-4.19986C -1.97497,-4.1193 -2.00274,-4.04361 -2.0583,-3.97278C -2.11385,-3.90195 -2.19371,-3.86653 -2.29787,-3.86653L -3.90407,-3.86653C -4.261,-3.86653 -4.5662,-3.74292 -4.81966,-3.49571C -5.07312,-3.2485 -5.19986,-2.94226 -5.19986,-2.57699L -5.19986,2.577C -5.19986,2.92976 -5.07312,3.23288 -4.81966,3.48634C -4.5662,3.73981 -4.261,3.86654 -3.90407,3.86654L -2.29787,3.86654C -2.2201,3.86654 -2.14684,3.90195 -2.07809,3.97278C -2.00934,4.04362 -1.97497,4.11931 -1.97497,4.19986C -1.97497,4.28041 -2.00309,4.3561 -2.05934,4.42693C -2.11559,4.49776 -2.19579,4.53318 -2.29996,4.53318 Z");
			gd4.Geometry = pg5;
			gd4.Freeze();
			_drawing.Children.Add(gd4);
			GeometryDrawing gd6 = new GeometryDrawing();
			gd6.Brush = System.Windows.Media.Brushes.Black;
			// This path holds two figures. F1 selects the nonzero fill rule, so whether the inner
			// figure leaves a hole depends on the direction it is traced relative to the outer
			// one.
			Geometry pg7 = System.Windows.Media.Geometry.Parse("F1 M 3.8665,2.5895C 3.8665,3.12142 3.67692,3.57835 3.29777,3.96028C 2.91861,4.34221 2.4596,4.53318 1.92073,4.53318L 1.27284,4.53318C 0.777022,4.53318 0.329815,4.34534 -0.0687826,3.96966C -0.46738,3.59398 -0.666679,3.13392 -0.666679,2.5895L -0.666679,-2.58949C -0.666679,-3.10753 -0.479185,-3.56099 -0.104198,-3.94986C 0.270789,-4.33874 0.729801,-4.53318 1.27284,-4.53318L 1.92073,-4.53318C 2.44988,-4.53318 2.90646,-4.3443 3.29048,-3.96653C 3.67449,-3.58876 3.8665,-3.12975 3.8665,-2.58949L 3.8665,2.5895 Z M 3.19986,2.577L 3.19986,-2.57699C 3.19986,-2.92976 3.07417,-3.23287 2.82278,-3.48634C 2.5714,-3.7398 2.26933,-3.86653 1.91657,-3.86653L 1.277,-3.86653C 0.924239,-3.86653 0.623208,-3.74084 0.373911,-3.48946C 0.124614,-3.23808 -3.49681e-005,-2.93393 -3.49681e-005,-2.57699L -3.49681e-005,2.577C -3.49681e-005,2.9256 0.12878,3.22767 0.38641,3.48322C 0.64404,3.73876 0.940905,3.86654 1.277,3.86654L 1.91657,3.86654C 2.261,3.86654 2.56099,3.74397 2.81653,3.49884C 3.07208,3.25371 3.19986,2.94643 3.19986,2.577 Z");
			gd6.Geometry = pg7;
			gd6.Freeze();
			_drawing.Children.Add(gd6);
			GeometryDrawing gd8 = new GeometryDrawing();
			gd8.Brush = System.Windows.Media.Brushes.Black;
			Geometry pg9 = System.Windows.Media.Geometry.Parse("F1 M 6.9225,6L 4.58625,6C 4.53958,6 4.49417,5.97917 4.45,5.9375C 4.41333,5.89417 4.395,5.845 4.4225,5.6975L 6.535,2.47375L 6.61625,2.32125L 6.67375,2.18625C 6.70458,2.09292 6.72,1.99708 6.72,1.89875C 6.72,1.63792 6.615,1.41667 6.405,1.235C 6.3125,1.1525 6.20333,1.08604 6.0775,1.03562C 5.95167,0.985209 5.82458,0.959999 5.69625,0.959999C 5.51958,0.959999 5.35479,1.00792 5.20187,1.10375C 5.04896,1.19958 4.92542,1.36333 4.765,1.685L 4.6575,1.71875C 4.60333,1.71875 4.55646,1.70167 4.51687,1.6675C 4.47729,1.63333 4.4575,1.58833 4.4575,1.5325L 4.46875,1.46375C 4.57708,1.15542 4.74542,0.92375 4.97375,0.768751C 5.17708,0.629585 5.41208,0.559999 5.67875,0.559999C 6.04625,0.559999 6.375,0.686668 6.665,0.940001C 6.96833,1.20583 7.12,1.52333 7.12,1.8925C 7.12,2.01917 7.10083,2.14313 7.0625,2.26438C 7.02417,2.38563 6.9575,2.525 6.8625,2.6825L 4.95375,5.6L 6.9225,5.6C 6.96917,5.6 7.01333,5.62125 7.055,5.66375C 7.09667,5.70625 7.1175,5.75167 7.1175,5.8C 7.1175,5.84833 7.10062,5.89375 7.06687,5.93625C 7.03312,5.97875 6.985,6 6.9225,6 Z");
			gd8.Geometry = pg9;
			gd8.Freeze();
			_drawing.Children.Add(gd8);
			// After this call the group and its children are immutable, and attempts to modify
			// them would throw.
			_drawing.Freeze();
		}

		public override IRibItemTemplate Copy()
		{
			// Creates a fresh object instead of cloning fields; the shared static drawing means a
			// copy renders identically.
			return new CO2EmissionTemplate();
		}

		public override int Code
		{
			get
			{
				// A constant per class; none of the other templates in this namespace return the
				// same value.
				return 138;
			}
		}

		public override void OnRender(DrawingContext ctx)
		{
			// The whole icon is a single draw call on the cached group, so nothing is rebuilt per
			// frame.
			ctx.DrawDrawing(_drawing);
		}

		public override object Value(string propertyName)
		{
			// Only an exact content match on this property name returns the emission id; anything
			// else, including null, is resolved by the base class.
			if (propertyName == RibItemTemplateBase.AirComponentTypeProperty)
			{
				return CO2Emission.IdValue;
			}
			return base.Value(propertyName);
		}
	}
}
