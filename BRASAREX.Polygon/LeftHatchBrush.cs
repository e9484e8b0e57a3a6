/*
 * Provides a single-diagonal hatch scene brush whose tiled canvas holds one line in the requested
 * color.
 */
using	System;
using	System.Windows;
using	System.Windows.Controls;
using	System.Windows.Media;
using	System.Windows.Shapes;
using	BRASAREX.WelmeRen.Common;

namespace BRASAREX.Polygon
{
	internal class	LeftHatchBrush:	ISceneBrush
	{
		public readonly	Guid	IdValue	=	Guid.Parse("2d8f218c-c5ab-4920-a398-ad0d81837f4c");
		
		public	Guid	Id	=>	IdValue;

		//	Forward diagonal
		public	Brush	CreateBrush(Color	brushColor)
		{
			var b	=	new	Canvas();

			// The line runs from the tile's bottom-left corner to its top-right corner. Because
			// viewbox and viewport match at 10x10, each tile's line ends meet the next tile's,
			// giving unbroken slanted stripes.
			b.Children.Add(new	Path
			{
				Stroke	=	IoC.RenderCache.SolidColorBrush(brushColor, 1.0), 
				Data	=	Geometry.Parse("M 0 10 l 10 -10")
			});

			return	new	VisualBrush
			        {
				        TileMode = TileMode.Tile, 
				        Viewport = new Rect(0, 0, 10, 10),
				        ViewportUnits = BrushMappingMode.Absolute,
				        Viewbox = new Rect(0, 0, 10, 10),
				        ViewboxUnits = BrushMappingMode.Absolute,
				        Visual = b
			        };
		}
	}
}
