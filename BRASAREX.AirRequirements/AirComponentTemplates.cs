/*
 * Provides map symbols for air-requirement components placed on ribs. Each concrete template
 * reports a fixed component-type guid through Value(AirComponentTypeProperty), and the abstract
 * base resolves that guid through AirService.Default to supply the icon and display name.
 * Visibility follows the scene's display modes together with the ventilation mode of the rib's
 * painting section. Concrete templates build their frozen WPF geometry once in a static
 * constructor, replay it in OnRender, and give a fresh instance from Copy.
 */
using System;
using BRASAREX.WelmeRen.Common;
using Point = System.Windows.Point;

namespace BRASAREX.AirRequirements
{
	abstract class AirComponentTemplate : RibItemTemplateBase
	{
		public override string CategoryName
		{
			get { return IoC.LanguageIsEnglish ? "Air Requirements" : "Расчет количества воздуха"; }
		}

		public override double Scale
		{
			get { return 3.024; }
		}

		/// <summary>
		/// Reads the guid that subclasses fix in their Value override; an unset property gives
		/// null, otherwise the type is looked up in AirService.Default.
		/// </summary>
		protected IAirComponentType ComponentType()
		{
			var guid = Value(AirComponentTypeProperty);
			if (guid == null) return null;
			return AirService.Default.ComponentType((Guid)guid);
		}

		public override System.Windows.Media.ImageSource IconSource
		{
			// The null-conditional lets an unresolved type yield a null icon instead of throwing.
			get { return ComponentType()?.Icon; }
		}

		public override string OriginalDisplayName
		{
			get { return ComponentType()?.Name; }
		}

		public override Guid? CreationModeId
		{
			get { return DisplayComponentsMode.ModeId; }
		}

		/// <summary>
		/// An item is hidden whenever DisplayComponentsMode is off, whatever the base class
		/// decides.
		/// </summary>
		public override bool IsVisible
		{
			get
			{
				var scene = IoC.Scene;
				if (!scene.HasDisplayModeEnabled(DisplayComponentsMode.ModeId)) return false;
				// While the disabled-objects mode is off, a component whose type the section's
				// vent mode disables is hidden; with no section or no vent mode this check is
				// skipped.
				if(!scene.HasDisplayModeEnabled(DisplayNotUsedComponentsMode.ModeId))
				{
					var section = IoC.MineSections.PaintingSection(RibItem.Rib.Id);
					if (section != null)
					{
						var mode = MineSectionProps.VentMode(section);
						if (mode != null && !mode.TypeIsEnabled(ComponentType().Id)) return false;
					}
				}
				// Passing the mode checks still leaves the final answer to the base template.
				return base.IsVisible;
			}
		}
	}

	class BlastingTemplate : AirComponentTemplate
	{
		public static readonly System.Windows.Media.StreamGeometry GasGeometry;
		public static readonly System.Windows.Media.StreamGeometry LeftGroundPart;
		public static readonly System.Windows.Media.StreamGeometry RightGroundPart;

		/// <summary>
		/// The shapes are built and frozen once per type, so every template instance shares the
		/// same read-only geometry.
		/// </summary>
		static BlastingTemplate()
		{
			GasGeometry = new System.Windows.Media.StreamGeometry();
			using (var ctx = GasGeometry.Open())
			{
				// Filled, closed polygon spanning x from -3.75 to 3.75 and y from -2 up to the
				// point at 7.5.
				ctx.BeginFigure(new System.Windows.Point(-1.25, 7.5), true, true);
				ctx.LineTo(new System.Windows.Point(-3.75, -1.25), true, true);
				ctx.LineTo(new System.Windows.Point(-3.75, -2), true, true);
				ctx.LineTo(new System.Windows.Point(3.75, -2), true, true);
				ctx.LineTo(new System.Windows.Point(3.75, -1.25), true, true);
				ctx.LineTo(new System.Windows.Point(1.25, 7.5), true, true);
			}
			GasGeometry.Freeze();
			LeftGroundPart = new System.Windows.Media.StreamGeometry();
			using (var ctx = LeftGroundPart.Open())
			{
				// Quadrilateral between x -7.5 and -3 at y 3.75 to 5; RightGroundPart is its
				// mirror across x = 0.
				ctx.BeginFigure(new System.Windows.Point(-7.5, 3.75), true, true);
				ctx.LineTo(new System.Windows.Point(-7.5, 5), true, true);
				ctx.LineTo(new System.Windows.Point(-3, 5), true, true);
				ctx.LineTo(new System.Windows.Point(-3.357, 3.75), true, true);
			}
			LeftGroundPart.Freeze();
			RightGroundPart = new System.Windows.Media.StreamGeometry();
			using (var ctx = RightGroundPart.Open())
			{
				ctx.BeginFigure(new System.Windows.Point(7.5, 3.75), true, true);
				ctx.LineTo(new System.Windows.Point(7.5, 5), true, true);
				ctx.LineTo(new System.Windows.Point(3, 5), true, true);
				ctx.LineTo(new System.Windows.Point(3.357, 3.75), true, true);
			}
			RightGroundPart.Freeze();
		}

		public override IRibItemTemplate Copy()
		{
			return new BlastingTemplate();
		}

		public override int Code
		{
			get { return 136; }
		}

		/// <summary>
		/// Draw order matters: the white disc of radius 10 goes first, the gray shapes over it, and
		/// the black ground parts last so they stay on top.
		/// </summary>
		public override void OnRender(System.Windows.Media.DrawingContext ctx)
		{
			ctx.DrawEllipse(System.Windows.Media.Brushes.White,
			                RenderCache.Pen(RenderCache.SolidColorBrush(System.Windows.Media.Colors.Black), 0.5), new Point(), 10, 10);
			ctx.DrawGeometry(System.Windows.Media.Brushes.DarkGray, null, GasGeometry);
			ctx.DrawEllipse(System.Windows.Media.Brushes.DarkGray, null, new Point(-1.75, -4), 3.5, 3.5);

			// r1 = sqrt(6.25)/2 = 1.25, so this circle of radius 2.5 is centred at (-5, -2.5).
			var r1 = Math.Sqrt(6.25)/2;
			ctx.DrawEllipse(System.Windows.Media.Brushes.DarkGray, null, new Point(-3.75-r1, -1.25-r1), 2.5, 2.5);

			// r2 = sqrt(4)/2 = 1, giving a circle of radius 2 centred at (4.75, -2.25).
			var r2 = Math.Sqrt(4)/2;
			ctx.DrawEllipse(System.Windows.Media.Brushes.DarkGray, null, new Point(3.75+r2, -1.25-r2), 2, 2);
			ctx.DrawEllipse(System.Windows.Media.Brushes.DarkGray, null, new Point(2, -3.5), 2.5, 2.5);

			ctx.DrawGeometry(System.Windows.Media.Brushes.Black, null, LeftGroundPart);
			ctx.DrawGeometry(System.Windows.Media.Brushes.Black, null, RightGroundPart);
		}

		/// <summary>
		/// This override is what makes ComponentType and the indicators treat the item as a
		/// blasting component.
		/// </summary>
		public override object Value(string propertyName)
		{
			if (propertyName == AirComponentTypeProperty) return Blasting.IdValue;
			return base.Value(propertyName);
		}
	}

	class CameraTemplate : AirComponentTemplate
	{
		private static System.Windows.Media.DrawingGroup _drawing;

		/// <summary>
		/// Combines the outlined face and the gray lens into one DrawingGroup; the children and the
		/// group are frozen so OnRender can only replay them.
		/// </summary>
		static CameraTemplate()
		{
			_drawing = new System.Windows.Media.DrawingGroup();
			var face = new System.Windows.Media.GeometryDrawing
				{
					Brush = System.Windows.Media.Brushes.White, Pen = IoC.RenderCache.Pen(System.Windows.Media.Brushes.Black, 0.5),
					Geometry =
						System.Windows.Media.Geometry.Parse(
							"F1 M -8.00635e-007,-10C 5.52285,-10 10,-5.52285 10,1.90735e-006C 10,5.52285 5.52285,10 -8.00635e-007,10C -5.52285,10 -10,5.52285 -10,1.90735e-006C -10,-5.52285 -5.52285,-10 -8.00635e-007,-10 Z")
				};
			face.Freeze();
			_drawing.Children.Add(face);
			var lens = new System.Windows.Media.GeometryDrawing
				{
					Brush = IoC.RenderCache.SolidColorBrush(System.Windows.Media.Color.FromRgb(100, 100, 100)),
					Geometry =
						System.Windows.Media.Geometry.Parse(
							"F1 M -3.32323,-4.73743L -4.4136,-5.8278C -4.13061,-5.93896 -3.82243,-6 -3.5,-6C -2.11929,-6 -1,-4.88071 -1,-3.5C -1,-3.17756 -1.06104,-2.86939 -1.17219,-2.58639L 3.2814,1.8672L 4,1.75001C 5.24264,1.75001 6.25,2.75737 6.25,4.00001C 6.25,4.34736 6.17129,4.67633 6.03073,4.97006L 4.88389,3.82322C 4.68863,3.62796 4.37205,3.62796 4.17678,3.82322L 3.82323,4.17677C 3.62797,4.37203 3.62797,4.68862 3.82323,4.88388L 4.97007,6.03072C 4.67634,6.17129 4.34736,6.25001 4,6.25001C 2.75736,6.25001 1.75,5.24265 1.75,4.00001L 1.86719,3.28142L -2.58642,-1.17219C -2.8694,-1.06104 -3.17757,-1 -3.5,-1C -4.88071,-1 -6,-2.11929 -6,-3.5C -6,-3.82242 -5.93896,-4.1306 -5.82781,-4.41359L -4.73744,-3.32322C -4.44455,-3.03032 -3.96967,-3.03032 -3.67678,-3.32322L -3.32323,-3.67677C -3.03033,-3.96966 -3.03033,-4.44453 -3.32323,-4.73743 Z")
				};
			lens.Freeze();
			_drawing.Children.Add(lens);
			_drawing.Freeze();
		}

		public override IRibItemTemplate Copy()
		{
			return new CameraTemplate();
		}

		public override int Code
		{
			get { return 152; }
		}

		public override void OnRender(System.Windows.Media.DrawingContext ctx)
		{
			// The whole symbol is the cached drawing, so rendering does no geometry work.
			ctx.DrawDrawing(_drawing);
		}

		public override object Value(string propertyName)
		{
			// Marks the item as a camera component for ComponentType and the indicators.
			if (propertyName == AirComponentTypeProperty) return Camera.IdValue;
			return base.Value(propertyName);
		}
	}
}
