/*
 * Provides a cross-hatch scene brush. CreateBrush draws both diagonals of a 10x10 square on a
 * canvas and tiles it, so the repeated tiles form a continuous lattice of crossing lines in the
 * requested color.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Polygon
{
	internal class	FullHatchBrush:	ISceneBrush
	{
		public readonly	Guid	IdValue	=	Guid.Parse("3a6aa405-0187-4fee-9568-a5c955fb9abd");
		
		public	Guid	Id	=>	IdValue;

		public	Brush	CreateBrush(Color	brushColor)
		{
			var canvas	=	new	Canvas();
			canvas.Children.Add(new Path
			{
				Stroke	=	IoC.RenderCache.SolidColorBrush(brushColor, 1.0), 
				Data	=	Geometry.Parse("M 0 0 l 10 10")
			});
			canvas.Children.Add(new Path
			{
				Stroke	=	IoC.RenderCache.SolidColorBrush(brushColor, 1.0), 
				Data	=	Geometry.Parse("M 0 10 l 10 -10")
			});

			// Viewbox and viewport are both 10x10, so tile corners line up exactly and line ends
			// join across neighbouring tiles.
			return	new	VisualBrush
			        {
				        TileMode = TileMode.Tile, 
				        Viewport = new Rect(0, 0, 10, 10),
				        ViewportUnits = BrushMappingMode.Absolute,
				        Viewbox = new Rect(0, 0, 10, 10),
				        ViewboxUnits = BrushMappingMode.Absolute,
				        Visual = canvas
			        };
		}
	}
}
