/*
 * Provides a dot-pattern scene brush. CreateBrush tiles a 10-unit solid circle in the requested
 * color across the filled area, and Id identifies this pattern.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Polygon
{
    internal class DotFillBrush: ISceneBrush
    {
        public readonly Guid IdValue = Guid.Parse("d46a2250-6bfb-44ff-bc21-2659a4cf4e62");
        public Guid Id => IdValue;

        public Brush CreateBrush(Color brushColor)
        {
            return	new	VisualBrush()
			        {
				        // The 12x12 viewbox is squeezed into a 10x10 tile, which shrinks the
				        // circle to about 8.3 units and leaves a gap between dots.
				        TileMode = TileMode.Tile, 
				        Viewport = new Rect(0, 0, 10, 10), 
				        ViewportUnits = BrushMappingMode.Absolute,
				        Viewbox = new Rect(0, 0, 12, 12),
				        ViewboxUnits = BrushMappingMode.Absolute,
				        Visual = new Ellipse{Fill = IoC.RenderCache.SolidColorBrush(brushColor, 1.0), Width = 10, Height = 10}
			        };
        }
    }
}
