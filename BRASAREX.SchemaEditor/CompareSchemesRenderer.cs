/*
 * Two render templates draw a comparison highlight while the compare-schemes display mode is on:
 * one draws a disc around a rib item, the other draws over each segment of a rib. Both map a
 * positive AuraColor to red, gold or green for the Deleted, Changed and Added highlight modes. Any
 * other positive value falls back to white. Nothing is drawn when the mode is off or AuraColor is
 * zero or negative.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.SchemaEditor
{
	internal class CompareRibItemTemplate : RibItemPreRenderTemplateBase
    {
        public override double OrderIndex
        {
            get
            {
                return 1.0;
            }
        }
	    /// <summary>
	    /// Both conditions must hold: the compare mode must be on and AuraColor must be above zero,
	    /// so an unmarked item (AuraColor 0) draws nothing.
	    /// </summary>
	    private bool IsShown(IRibItem ribItem)
        {
            return Scene.HasDisplayModeEnabled(CompareSchemesMode.ModeId) && ribItem.AuraColor>0;
        }

        public override void Render(IRibItem ribItem, DrawingContext ctx)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException("ribItem");
            }
            if (ctx == null)
            {
                throw new ArgumentNullException("ctx");
            }
            if (!IsShown(ribItem))
            {
                return;
            }
            var auraColor = ribItem.AuraColor;
            var color = Colors.White;
            // A positive AuraColor that matches none of the three cases keeps the white default
            // and is still drawn, because IsShown has already passed.
            switch (auraColor)
            {
                case HighlightModes.Deleted:
                    color = Colors.Red;
                    break;
                case HighlightModes.Changed:
                    color = Colors.Gold;
                    break;
                case HighlightModes.Added:
                    color = Colors.Green;
                    break;
            }
            // The radius is the item's selection aura radius plus 2, so the disc reaches just past
            // the selection aura; for an aura radius of 10 the disc radius is 12, centred at the
            // local origin (0,0).
            double r = ribItem.SelectionAuraRadius() + 2;
            ctx.DrawEllipse(RenderCache.SolidColorBrush(color, 0.3), null, new Point(0, 0), r, r);
        }
    }

    public sealed class CompareRibTemplate : RibPostRenderTemplateBase
    {
        public override double OrderIndex
        {
            get
            {
                return 8;
            }
        }

        /// <summary>
        /// Same rule as the rib item template: the mode must be enabled and AuraColor must be
        /// positive.
        /// </summary>
        private bool IsShown(IRib rib)
        {
            return Scene.HasDisplayModeEnabled((Guid) CompareSchemesMode.ModeId) && rib.AuraColor>0;
        }

        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }
            if (ctx == null)
            {
                throw new ArgumentNullException("ctx");
            }
            if (!IsShown(rib))
            {
                return;
            }
            var auraColor = rib.AuraColor;
            var color = Colors.White;
            switch (auraColor)
            {
                case HighlightModes.Deleted:
                    color = Colors.Red;
                    break;
                case HighlightModes.Changed:
                    color = Colors.Gold;
                    break;
                case HighlightModes.Added:
                    color = Colors.Green;
                    break;
            }

            // Square caps are the default; they switch to round only while the rib end nodes
            // display mode is enabled.
            var pc = PenLineCap.Square;
            if (IoC.Scene.HasDisplayModeEnabled(DisplayRibEndNodesMode.ModeId))
            {
                pc = PenLineCap.Round;
            }
            // The pen width is the rib thickness minus the border on both sides; a thickness of 6
            // with a border of 1 gives a 4-wide line inside the rib's outline.
            Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(color, 0.7), rib.Thickness - rib.BorderThickness * 2, pc, pc);

	        // A rib with effectively zero real length draws nothing, even though the pen has
	        // already been built.
	        if (rib.RealLength() < Double.Epsilon)
	        {
		        return;
	        }

			foreach (var segment in rib.Segments)
            {

                // Degenerate segments are skipped one by one, so a rib with some zero-length
                // segments still draws its other segments.
                if (segment.RealLength()<Double.Epsilon)
                {
	                continue;
                }

				// Each segment is drawn as a straight line between its two node locations, so a
				// rib with several segments appears as a polyline.
				ctx.DrawLine(pen, segment.FromNode.Location, segment.ToNode.Location);
            }
        }
    }
}
