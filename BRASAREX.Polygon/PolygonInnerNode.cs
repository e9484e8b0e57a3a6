/*
 * Represents one draggable vertex handle of a polygon node, drawn as a small blue dot at Location
 * with a gray halo when selected. It keeps the owning polygon and its vertex index, which the
 * delete handler uses.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Polygon
{
    internal class PolygonInnerNode: VisualObject
    {
        /// <summary>
        /// The movement handler also uses this value as its hit-test radius.
        /// </summary>
        public	const	int	InnerNodeRadius	=	3;
        
        private readonly INode _polygon;
        private readonly int _innerNodeIndex;

        public	PolygonInnerNode(INode polygon, int nodeIndex)
        {
	        if(polygon	==	null)
		        throw new ArgumentNullException("polygon");

	        Id				=	Guid.NewGuid();
	        _polygon		=	polygon;
	        _innerNodeIndex	=	nodeIndex;
        }

        public	Point	Location {get; set;}
        
        public INode Polygon => _polygon;
        
        public int InnerNodeIndex => _innerNodeIndex;

        public override void Render(DrawingContext ctx)
        {
	        if(ctx == null) 
		        throw new ArgumentNullException("ctx");
	        
	        if(_polygon == null)
		        return;

	        if(IsSelected)
	        {
		        // The 8-unit halo is drawn before the 3-unit dot so the dot stays on top.
		        ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6), null, Location, 8, 8);
	        }
	        ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerBlue, 1.0), null, Location, InnerNodeRadius, InnerNodeRadius);
        }
    }
}
