/*
 * Defines a component template that paints a fixed icon and reports its air component type. A
 * static constructor builds four frozen geometry drawings into one shared, frozen DrawingGroup,
 * once per process. OnRender replays that group onto whatever DrawingContext it is given. Copy
 * hands out fresh instances that all reuse the same static drawing. Value answers the air
 * component type query and passes every other property name to the base class.
 */
using BRASAREX.WelmeRen.Common;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.AirRequirements
{
	internal class CH4EmissionTemplate : AirComponentTemplate
	{
		private static DrawingGroup _drawing;

		/// <summary>
		/// Runs once, before the type is first used, so the path strings are parsed only once
		/// however many instances Copy creates.
		/// </summary>
		static CH4EmissionTemplate()
		{
			_drawing = new DrawingGroup();
			GeometryDrawing gd2 = new GeometryDrawing();
			gd2.Brush = System.Windows.Media.Brushes.White;
			gd2.Pen = IoC.RenderCache.Pen(System.Windows.Media.Brushes.Black, 0.5);
			// The cubic segments trace a circle of radius 10 centred on the origin, which sets the
			// frame the later shapes are placed in.
			Geometry pg3 = System.Windows.Media.Geometry.Parse("F1 M -8.00635e-007,-10C 5.52285,-10 10,-5.52285 10,1.90735e-006C 10,5.52285 5.52285,10 -8.00635e-007,10C -5.52285,10 -10,5.52285 -10,1.90735e-006C -10,-5.52285 -5.52285,-10 -8.00635e-007,-10 Z");
			gd2.Geometry = pg3;
			// Freezing makes the drawing read-only, so the one static copy can be shared by every
			// instance and used from any thread.
			gd2.Freeze();
			// Children paint in the order they are added, so this white disc lies under the black
			// shapes added after it.
			_drawing.Children.Add(gd2);
			GeometryDrawing gd4 = new GeometryDrawing();
			gd4.Brush = System.Windows.Media.Brushes.Black;
			Geometry pg5 = System.Windows.Media.Geometry.Parse("F1 M -2.29996,4.53318L -3.91448,4.53318C -4.42002,4.53318 -4.87174,4.3443 -5.26965,3.96653C -5.66755,3.58877 -5.8665,3.12976 -5.8665,2.5895L -5.8665,-2.58949C -5.8665,-3.10753 -5.67831,-3.56099 -5.30194,-3.94986C -4.92556,-4.33874 -4.46308,-4.53318 -3.91448,-4.53318L -2.29996,-4.53318C -2.22218,-4.53318 -2.14857,-4.49776 -2.07913,-4.42693C -2.00969,-4.3561 -1.97497,-4.28041 -1.97497,-4.19986C -1.97497,-4.1193 -2.00274,-4.04361 -2.0583,-3.97278C -2.11385,-3.90195 -2.19371,-3.86653 -2.29787,-3.86653L -3.90407,-3.86653C -4.261,-3.86653 -4.5662,-3.74292 -4.81966,-3.49571C -5.07312,-3.2485 -5.19986,-2.94226 -5.19986,-2.57699L -5.19986,2.577C -5.19986,2.92976 -5.07312,3.23288 -4.81966,3.48634C -4.5662,3.73981 -4.261,3.86654 -3.90407,3.86654L -2.29787,3.86654C -2.2201,3.86654 -2.14684,3.90195 -2.07809,3.97278C -2.00934,4.04362 -1.97497,4.11931 -1.97497,4.19986C -1.97497,4.28041 -2.00309,4.3561 -2.05934,4.42693C -2.11559,4.49776 -2.19579,4.53318 -2.29996,4.53318 Z");
			gd4.Geometry = pg5;
			gd4.Freeze();
			_drawing.Children.Add(gd4);
			GeometryDrawing gd6 = new GeometryDrawing();
			gd6.Brush = System.Windows.Media.Brushes.Black;
			Geometry pg7 = System.Windows.Media.Geometry.Parse("F1 M 3.19986,-0.666641L 3.19986,-4.24152C 3.19986,-4.31096 3.23319,-4.38249 3.29985,-4.4561C 3.36652,-4.52971 3.44429,-4.56651 3.53318,-4.56651C 3.61373,-4.56651 3.68942,-4.53838 3.76025,-4.48214C 3.83108,-4.42589 3.8665,-4.34499 3.8665,-4.23944L 3.8665,4.23944C 3.8665,4.34499 3.83525,4.42763 3.77275,4.48735C 3.71025,4.54012 3.6304,4.56651 3.53318,4.56651C 3.4929,4.56651 3.41513,4.54012 3.29985,4.48735C 3.23319,4.43596 3.19986,4.35332 3.19986,4.23944L 3.19986,1.90735e-006L -3.49681e-005,1.90735e-006L -3.49681e-005,4.23944C -3.49681e-005,4.3436 -0.0312839,4.42624 -0.0937818,4.48735C -0.15628,4.54012 -0.236138,4.56651 -0.333357,4.56651C -0.373633,4.56651 -0.451408,4.54012 -0.566682,4.48735C -0.633347,4.43596 -0.666679,4.35332 -0.666679,4.23944L -0.666679,-4.23944C -0.666679,-4.31027 -0.633347,-4.38249 -0.566682,-4.4561C -0.500018,-4.52971 -0.422243,-4.56651 -0.333357,-4.56651C -0.252804,-4.56651 -0.177112,-4.53838 -0.106281,-4.48214C -0.0354505,-4.42589 -3.49681e-005,-4.34568 -3.49681e-005,-4.24152L -3.49681e-005,-0.666641L 3.19986,-0.666641 Z");
			gd6.Geometry = pg7;
			gd6.Freeze();
			_drawing.Children.Add(gd6);
			GeometryDrawing gd8 = new GeometryDrawing();
			gd8.Brush = System.Windows.Media.Brushes.Black;
			Geometry pg9 = System.Windows.Media.Geometry.Parse("F1 M 6.32,4.4L 6.9275,4.4C 6.97583,4.4 7.02146,4.42125 7.06438,4.46375C 7.10729,4.50625 7.12875,4.55167 7.12875,4.6C 7.12875,4.64833 7.11125,4.69375 7.07625,4.73625C 7.04125,4.77875 6.99167,4.8 6.9275,4.8L 6.32,4.8L 6.32,5.81625C 6.32,5.88125 6.30125,5.93292 6.26375,5.97125C 6.22625,6.00375 6.17833,6.02 6.12,6.02C 6.09583,6.02 6.04917,6.00375 5.98,5.97125C 5.94,5.93875 5.92,5.88708 5.92,5.81625L 5.92,4.8L 4.58625,4.8C 4.52875,4.8 4.48187,4.78125 4.44563,4.74375C 4.40938,4.70625 4.39125,4.66083 4.39125,4.6075L 4.395,4.56125L 5.17625,0.713751L 5.2425,0.598749L 5.36375,0.559999C 5.41542,0.559999 5.46146,0.577291 5.50187,0.611876C 5.54229,0.64646 5.5625,0.692083 5.5625,0.748749L 5.55875,0.789999L 4.82375,4.4L 5.92,4.4L 5.92,3.39875C 5.92,3.35625 5.94,3.3125 5.98,3.2675C 6.02,3.2225 6.06667,3.2 6.12,3.2C 6.16833,3.2 6.21375,3.21729 6.25625,3.25187C 6.29875,3.28646 6.32,3.33542 6.32,3.39875L 6.32,4.4 Z");
			gd8.Geometry = pg9;
			gd8.Freeze();
			_drawing.Children.Add(gd8);
			// Freezing the group locks its child collection; any later attempt to add to it would
			// throw.
			_drawing.Freeze();
		}

		public override IRibItemTemplate Copy()
		{
			// Returns a new default instance instead of copying this one's state; the icon needs
			// no per-instance data because it lives in the static field.
			return new CH4EmissionTemplate();
		}

		public override int Code
		{
			get
			{
				return 125;
			}
		}

		public override void OnRender(DrawingContext ctx)
		{
			// Draws in local coordinates spanning about −10 to 10 on each axis, so any offset or
			// scale must already be applied to ctx.
			ctx.DrawDrawing(_drawing);
		}

		public override object Value(string propertyName)
		{
			// String equality compares contents, so a null or any other name goes to the base
			// implementation.
			if (propertyName == RibItemTemplateBase.AirComponentTypeProperty)
			{
				return CH4Emission.IdValue;
			}
			return base.Value(propertyName);
		}
	}
}
