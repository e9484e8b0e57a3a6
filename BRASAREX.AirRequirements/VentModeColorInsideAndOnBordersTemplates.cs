/*
 * Recolors ribs during pre-rendering: when its display mode is on, one template sets the rib's
 * inner pen and the other its border pen from the color of the ventilation mode of the rib's
 * painting section. Ribs with no layer, ribs that ignore color templates, and ribs with no section
 * or vent mode keep their pens.
 */
using System;
using BRASAREX.WelmeRen.Common;
using Point = System.Windows.Point;

namespace BRASAREX.AirRequirements
{
	class VentModeColorInsideTemplate : RibPreRenderTemplateBase
	{
		public static readonly Guid VentModeColorModeId = DisplayVentModeColorInsideMode.ModeId;

		public override double OrderIndex
		{
			get { return 10; }
		}

		public override void Render(IRib rib, System.Windows.Media.DrawingContext ctx)
		{
			// Skipped ribs keep the pen set by earlier templates.
			if (rib.Layer == null) return;
			if(rib.IgnoresColorTemplates) return;
			if (IoC.Scene.HasDisplayModeEnabled(VentModeColorModeId))
			{
				var section = IoC.MineSections.PaintingSection(rib.Id);
				if (section == null) return;
				var mode = MineSectionProps.VentMode(section);
				if (mode == null) return;
				// The pen comes from RenderCache, built from the current inner pen and a brush in
				// the vent mode's color.
				rib.InnerPen = RenderCache.Pen(rib.InnerPen, RenderCache.SolidColorBrush(mode.Color));
			}
		}
	}

	class VentModeColorOnBordersTemplate : RibBorderPreRenderTemplateBase
	{
		public override double OrderIndex
		{
			get { return 10; }
		}

		public override void Render(IRib rib, System.Windows.Media.DrawingContext ctx)
		{
			if (rib.Layer == null) return;
			if (rib.IgnoresColorTemplates) return;
			if (IoC.Scene.HasDisplayModeEnabled(DisplayVentModeColorOnBordersMode.ModeId))
			{
				var section = IoC.MineSections.PaintingSection(rib.Id);
				if (section == null) return;
				var mode = MineSectionProps.VentMode(section);
				if (mode == null) return;
				// Same rule as the inner template, applied to BorderPen through IoC.RenderCache.
				rib.BorderPen = IoC.RenderCache.Pen(rib.BorderPen, IoC.RenderCache.SolidColorBrush(mode.Color));
			}
		}
	}
}
