/*
 * Defines a rib item template for an audible emergency alarm. A static constructor builds one
 * frozen shape that all instances share, OnRender draws it in black on white, and the other
 * overrides return fixed metadata such as code 39, the category, the creation mode and the icon.
 * The template starts disabled and, once enabled, also exposes the general-purpose property.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{
	internal class AudibleEmergencyAlarm : RibItemTemplateBase
	{
        /// <summary>
        /// Built once in the static constructor and frozen, so every instance and every render call
        /// reuses the same geometry object.
        /// </summary>
        private static readonly StreamGeometry _geometry;

		static AudibleEmergencyAlarm()
		{
			_geometry = new StreamGeometry();
			var ctx = _geometry.Open();
			// Two short vertical strokes at x -4 come first, above and below the box. The box
			// spans x -7.5 to -0.5 and y -4.5 to 4.5, and the flared outline then widens from the
			// box's right edge out to x 7.5, y ±10.
			ctx.BeginFigure(new Point(-4, 7.5), true, true);
			ctx.LineTo(new Point(-4, 4.5), true, true);
			ctx.BeginFigure(new Point(-4, -7.5), true, true);
			ctx.LineTo(new Point(-4, -4.5), true, true);
			ctx.BeginFigure(new Point(-0.5, 4.5), true, true);
			ctx.PolyLineTo(new List<Point>
			{
				new Point(-0.5, -4.5),
				new Point(-7.5, -4.5),
				new Point(-7.5, 4.5)
			}, true, true);
			ctx.BeginFigure(new Point(-0.5, 4.5), true, true);
			ctx.PolyLineTo(new List<Point>
			{
				new Point(7.5, 10),
				new Point(7.5, -10),
				new Point(-0.5, -4.5)
			}, true, true);
			ctx.Close();
			// Freezing makes the shared geometry immutable, so WPF can use it from any thread and
			// render it without change tracking.
			_geometry.Freeze();
		}

		public override double Scale
		{
			get
			{
				return 1.512;
			}
		}

		public override void OnRender(DrawingContext ctx)
		{
			Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 1);
			ctx.DrawGeometry(Brushes.White, pen, _geometry);
		}

		public override bool HasPropertyEnabled(string propertyName)
		{
			// A disabled template reports no enabled properties at all, before the base class is
			// consulted.
			if (IsDisabled)
			{
				return false;
			}
			if (propertyName == RibItemTemplateBase.IsGeneralPurposeProperty)
			{
				return true;
			}
			return base.HasPropertyEnabled(propertyName);
		}

		public override IRibItemTemplate Copy()
		{
			return new AudibleEmergencyAlarm();
		}

		public override int Code
		{
			get
			{
				return 39;
			}
		}

		public override bool IsDisabledByDefault
		{
			get
			{
				return true;
			}
		}

		public override string OriginalDisplayName
		{
			get
			{
				return "Звуковая аварийная сигнализация";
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
				return RibItemTemplateBase.GeneralObjectDisplayModeId;
			}
		}

		public override ImageSource IconSource
		{
			get
			{
				return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a39.png", UriKind.RelativeOrAbsolute);
			}
		}
	}

}
