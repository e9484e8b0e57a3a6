/*
 * Describes the pump item type. It is drawn with one frozen geometry: a white-filled black circle
 * of radius 10, a small circle of radius 2 at the centre, and three half-circle arcs that run from
 * the small circle out to the big one at 120-degree steps. The geometry and pen are built once in
 * the static constructor and shared by all instances. The item is visible only while the scene has
 * the pipes display mode enabled. It is created in that mode and listed under the water-pipes
 * category. A disabled pump reports no enabled properties; otherwise the pump property is enabled
 * on top of the base set.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{

	/// <summary>
	/// Represents pump object type
	/// </summary>	
	internal class Pump : RibItemTemplateBase
	{
		public const double Radius = 10.0;

		public const double CentralPointRadius = 2.0;

        private static readonly StreamGeometry Geometry;

        private static readonly Pen Pen;

		/// <summary>
		/// Initializes the shared geometry and pen of the <see cref="Pump" /> class. 
		/// </summary>
		static Pump()
		{
			Geometry = new StreamGeometry();
            Pen = new Pen
            {
                Brush = new SolidColorBrush(Colors.Black),
                Thickness = 1
            };
			using (var context = Geometry.Open())
			{
				// Built from two half-arcs through (0,10) and (0,-10), the same way as the inner
				// circle below.
				context.BeginFigure(new Point(0, Radius), isFilled:true, isClosed:true);
				context.ArcTo(new Point(0, -10), new Size(Radius, Radius), 0, true, SweepDirection.Clockwise, true, true);
				context.ArcTo(new Point(0, Radius), new Size(Radius, Radius), 0, true, SweepDirection.Clockwise, true, true);

				context.BeginFigure(new Point(0, 2), isFilled:false, isClosed:true);
				context.ArcTo(new Point(0, -2), new Size(CentralPointRadius, CentralPointRadius), 0, true, SweepDirection.Clockwise, true, true);
				context.ArcTo(new Point(0, 2), new Size(CentralPointRadius, CentralPointRadius), 0, true, SweepDirection.Clockwise, true, true);

				// r2 = |10 - 2| / 2 = 4. Each arc's chord runs along one ray from radius 2 to
				// radius 10, so it is 8 long, which is 2 * r2, and every arc is an exact half
				// circle.
				var r2 = Math.Abs(10 - CentralPointRadius) / 2;
				for (var i = 0; i < 3; i++)
				{
					// The angle is i*120° + 270°. For i = 0, sin = -1 and cos = 0, so the arc runs
					// from (-2,0) to (-10,0); i = 1 and i = 2 turn that ray by 120 and 240
					// degrees. These figures are neither filled nor closed, so only their stroke
					// shows.
					context.BeginFigure(new Point(Math.Sin(i * 2 * Math.PI / 3 + 3 * Math.PI / 2) * CentralPointRadius,
													Math.Cos(i * 2 * Math.PI / 3 + 3 * Math.PI / 2) * CentralPointRadius),
						false, false);
					context.ArcTo(new Point(Math.Sin(i * 2 * Math.PI / 3 + 3 * Math.PI / 2) * Radius,
											 Math.Cos(i * 2 * Math.PI / 3 + 3 * Math.PI / 2) * Radius),
						new Size(r2, r2), 0, true, SweepDirection.Clockwise, true, true);
				}
			}
			Geometry.Freeze();
			Pen.Freeze();
		}

		public override double Scale
		{
			get
			{
				return 1.512;
			}
		}

		/// <summary>
		/// Defines what the <see cref="Pump"/> should look like.
		/// </summary>
		public override void OnRender(DrawingContext ctx)
		{
			ctx.DrawGeometry(Brushes.White, Pen, Geometry);
		}

		public override bool IsVisible
		{
			get
			{
				// Both conditions must hold: the pipes display mode has to be enabled and the base
				// class must also report the item visible.
				return IoC.Scene.HasDisplayModeEnabled(PipesDisplayModeId) && base.IsVisible;
			}
		}

		public override bool HasPropertyEnabled(string propertyName)
		{
			// A disabled pump enables nothing, not even the pump property or any property the base
			// class would allow.
			if (IsDisabled)
			{
				return false;
			}
			if (propertyName == IsPumpProperty)
			{
				return true;
			}
			return base.HasPropertyEnabled(propertyName);
		}

		/// <summary>
		/// Copies this instance.
		/// </summary>
		public override IRibItemTemplate Copy()
		{
			return new Pump();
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
				return 69;
			}
		}

		public override string OriginalDisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish)
				{
					return "Pump";
				}
				return "Насос";
			}
		}

		public override Guid? CreationModeId
		{
			get
			{
				return PipesDisplayModeId;
			}
		}

		public override string CategoryName
		{
			get
			{
				return IoC.Language.Text(CommonUITextModule.WaterPipesId);
			}
		}

		public override double OrderIndex
		{
			get
			{
				return 10001.0;
			}
		}

		public override ImageSource IconSource
		{
			get
			{
				return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/pump_16.png", UriKind.RelativeOrAbsolute);
			}
		}
	}

}
