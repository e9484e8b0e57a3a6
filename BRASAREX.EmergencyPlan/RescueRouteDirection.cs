/*
 * Defines a mine-plan item that draws a rescue-party direction arrow pointing toward positive X.
 * The arrow is shown only while the applying-plan mode or the rescue-direction display mode is
 * enabled. The constructor builds the arrowhead geometry once, and every OnRender call reuses it.
 * OnRender draws a white underlay first, then the head, then the black shaft on top.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	class RescueRouteDirection : RibItemTemplateBase
	{
		public static int CodeValue = 76;

		public const int HalfCapSize = 4;

		public const int HalfArrowLength = 10;

		readonly StreamGeometry _capGeometry;

		public RescueRouteDirection()
		{
			_capGeometry = BuildCapGeometry();
		}

		/// <summary>
		/// Builds a closed triangle with its tip at (10, 0) and base corners at (2, 4) and (2, -4),
		/// because HalfArrowLength - 2 * HalfCapSize = 10 - 8 = 2.
		/// </summary>
		StreamGeometry BuildCapGeometry()
		{
			var res = new StreamGeometry();

			using (StreamGeometryContext cgc = res.Open())
			{
				cgc.BeginFigure(new Point(HalfArrowLength, 0), true, false);
				cgc.LineTo(new Point(HalfArrowLength - 2 * HalfCapSize, HalfCapSize), true, false);
				cgc.LineTo(new Point(HalfArrowLength - 2 * HalfCapSize, -HalfCapSize), true, false);
				cgc.LineTo(new Point(HalfArrowLength, 0), true, false);
			}
			
			// Freezing makes the geometry read-only, so the one instance can be reused on every
			// render without being copied.
			res.Freeze();

			return res;
		}

		public override int Code { get { return CodeValue; } }

		/// <summary>
		/// A disabled item reports every property as disabled. Otherwise, segment alignment and the
		/// general-purpose flag are always enabled, and any other property falls back to the base
		/// rule.
		/// </summary>
		public override bool HasPropertyEnabled(string propertyName)
		{
			if(IsDisabled)
			{
				return false;
			}

			if (propertyName == IsAlignedAlongSegmentProperty)
			{
				return true;
			}

			if (propertyName == IsGeneralPurposeProperty)
			{
				return true;
			}

			return base.HasPropertyEnabled(propertyName);
		}

		public override string OriginalDisplayName
		{
			get { return IoC.LanguageIsEnglish ? @"Path direction of a rescue party" : @"Направление движения отряда горноспасателей"; }
		}

		public override bool IsVisible
		{
			get
			{
				// Without an attached rib there is nothing to place the arrow on, so it stays
				// hidden.
				if (RibItem == null)
				{
					return false;
				}

				IScene scene = IoC.Scene;
				// Видимость регулируется с помощью режимов
				if ((scene.HasDisplayModeEnabled(ApplyingErPlanMode.ModeId) == false)
					&& (scene.HasDisplayModeEnabled(DisplayRescueRouteDirectionsMode.ModeId) == false))
				{
					return false;
				}

				return base.IsVisible;
			}
		}

		/// <summary>
		/// The 4-wide white line runs from -11 to 6 and forms a halo one unit longer than the
		/// shaft. The 2-wide black shaft from -10 to 6 is drawn last, so it covers the white
		/// outline at the head's base (x = 2) and joins the shaft into the head.
		/// </summary>
		public override void OnRender(DrawingContext ctx)
		{
			ctx.DrawLine(RenderCache.Pen(RenderCache.SolidColorBrush(Colors.White, 1), 4),
				new Point(-HalfArrowLength - 1, 0), new Point(HalfArrowLength - 4, 0));
			ctx.DrawGeometry(Brushes.Black, RenderCache.Pen(RenderCache.SolidColorBrush(Colors.White, 1), 1), _capGeometry);
			ctx.DrawLine(RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black, 1), 2), 
				new Point(-HalfArrowLength, 0), new Point(HalfArrowLength - 4, 0));
		}

		/// <summary>
		/// The only state is the geometry built in the constructor, so a new instance is a full
		/// copy.
		/// </summary>
		public override IRibItemTemplate Copy()
		{
			return new RescueRouteDirection();
		}

		public override string CategoryName
		{
			get { return IoC.Language.Text(CommonUITextModule.CommonId); }
		}

		public override ImageSource IconSource
		{
			get
			{
				return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/rescue_department_direction.png",
					System.UriKind.RelativeOrAbsolute);
			}
		}

		/// <summary>
		/// This is the same mode that IsVisible checks, so items created in it are visible straight
		/// away.
		/// </summary>
		public override Guid? CreationModeId
		{
			get
			{
				return DisplayRescueRouteDirectionsMode.ModeId;
			}
		}
	}
}
