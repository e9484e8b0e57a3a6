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

namespace	BRASAREX.Polygon
{
	internal class	RightHatchBrush:	ISceneBrush
	{
		public readonly	Guid	IdValue	=	Guid.Parse("1efd9531-b9b8-46b9-9fac-f8eff5fc0347");
		
		public	Guid	Id	=>	IdValue;

		//	Backward diagonal
		public	Brush	CreateBrush(Color	brushColor)
		{
			var b	= new Canvas();
			
			// The line runs from the tile's top-left corner to its bottom-right corner. Because
			// viewbox and viewport match at 10x10, the line ends meet across tiles and form
			// unbroken slanted stripes.
			b.Children.Add(new Path
			{
				Stroke	=	IoC.RenderCache.SolidColorBrush(brushColor, 1.0), 
				Data	=	Geometry.Parse("M 0 0 l 10 10")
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
