/*
 * Draws the air cooler symbol on an airway and identifies it to the heat model. The symbol is a
 * white box that spans the rib's thickness plus 10 units above and below, hatched with horizontal
 * lines every DeltaH units mirrored about the centre line. Perimeter derives its vertical extent
 * from the rib thickness and this template's Scale. HasPropertyEnabled adds alignment along the
 * segment unless the item is disabled.
 */
using BRASAREX.WelmeRen.Common;
using Fluent;
using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.Heat
{
	class AirCooler : HeatModelSource
	{
		public const int CodeValue = 86;

		/// <summary>
		/// Vertical spacing, in symbol units, between the hatch lines that OnRender draws.
		/// </summary>
		public const double DeltaH = 5;

		public override bool HasPropertyEnabled(string propertyName)
		{
			if (IsDisabled) return false;
			if (propertyName == RibItemTemplateBase.IsAlignedAlongSegmentProperty) return true;
			return base.HasPropertyEnabled(propertyName);
		}

		public override void OnRender(DrawingContext ctx)
		{
			double ribThickness = RibThickness();

			Pen penBlack = RibItemTemplateBase.RenderCache.Pen(RibItemTemplateBase.RenderCache.SolidColorBrush(Colors.Black, 1), 1);
			ctx.DrawRectangle(Brushes.White, penBlack, new Rect(-15, -ribThickness / 2 - 10, 30, ribThickness + 20));

			// The loop starts at y = 0, so the centre line is drawn twice. With ribThickness 10
			// the half-height is 15, so y takes 0, 5 and 10, keeping every line inside the box.
			for (double y = 0; y < ribThickness / 2 + 10; y += DeltaH)
			{
				ctx.DrawLine(penBlack, new Point(-15, y), new Point(15, y));
				ctx.DrawLine(penBlack, new Point(-15, -y), new Point(15, -y));
			}
		}

		public override Rect Perimeter()
		{
			// When the symbol is not placed on a rib, the base perimeter is used instead of
			// reading a rib thickness.
			if (RibItem == null || RibItem.Rib == null) return base.Perimeter();
			// Doubling the thickness and dividing by Scale converts the rib thickness into symbol
			// units.
			double ribThickness = RibItem.Rib.Thickness * 2 / Scale;
			return new Rect(-15, -ribThickness / 2 - 10, 20, ribThickness + 20);
		}

		public override double Scale
		{
			get { return 0.9 * HeatModelView.Scale; }
		}

		public override IRibItemTemplate Copy()
		{
			return new AirCooler();
		}

		public override int Code
		{
			get { return CodeValue; }
		}

		public override string OriginalDisplayName =>
			IoC.LanguageIsEnglish ? "Cooler" : "Установка холодильная";

		public override ImageSource IconSource =>
			UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/refrigerator.png", UriKind.RelativeOrAbsolute);
	}
}
