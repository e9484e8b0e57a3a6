/*
 * Drags a polygon node or one of its vertices. IsApplicable hit-tests the pointer against the main
 * Location and then against each extra node, and remembers which was hit in _innerNodeIndex. Move
 * stores the polygon and its starting position and applies the first step, MoveNext applies later
 * steps, and Restore puts the start position back. Calls must follow that order on one instance,
 * since each relies on fields the previous one set.
 */
using System;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Polygon
{
    internal class PolygonMovementHandler: IVisualObjectMovementHandler
    {
        /// <summary>
        /// -1 means the main location was hit; otherwise this holds the zero-based extra node
        /// index.
        /// </summary>
        private int _innerNodeIndex	=	-1;
        private INode _polygon;
        private Point _initialPosition;

        #region IVisualObjectMovementHandler implementation

        public double Priority => 10;

        public bool IsApplicable(IVisualObject visualObject, Point currentPosition)
        {
	        if(visualObject	==	null)
		        throw new ArgumentNullException("visualObject");
	        
	        var node	=	visualObject as INode;

	        if(node	==	null)
		        return	false;
	        
	        if(node.ItemCode	!=	Polygon.CodeValue)
		        return	false;

	        // The main location is tested first, so it wins when both it and a vertex lie within 3
	        // units of the pointer.
	        if(node.Location.DistanceIsLessThan(currentPosition, PolygonInnerNode.InnerNodeRadius))
	        {
		        _innerNodeIndex	=	-1;
		        return	true;
	        }
	                
	        var	i	=	0;
	        foreach(var innerNode	in	PolygonProperties.ExtraNodes(node))
	        {
		        if(node.AbsoluteLocation(innerNode).DistanceIsLessThan(currentPosition, PolygonInnerNode.InnerNodeRadius))
		        {
			        _innerNodeIndex	=	i;
			        return	true;
		        }
		        i++;
	        }
	        return	false;
        }

        public bool Move(IVisualObject visualObject, Vector vector, Point newPosition)
        {
	        if(visualObject	==	null)
		        throw new ArgumentNullException("visualObject");
	        
	        _polygon	=	(INode)visualObject;
	        
	        if(_innerNodeIndex	==	-1)
	        {
		        //	Moving all node
		        _initialPosition	=	_polygon.Location;
	        }
	        else
	        {
		        //	Moving inner node
		        var	i	=	0;

		        foreach(var innerNode	in	PolygonProperties.ExtraNodes(_polygon))
		        {
			        if(i	==	_innerNodeIndex)
			        {
				        // For a vertex, the start is the stored extra-node value rather than an
				        // absolute point, and this is what Restore writes back.
				        _initialPosition	=	innerNode;
				        break;
			        }
			        i++;
		        }
	        }
	        MoveNext(vector, newPosition);
	        return	true;
        }

        public	void	MoveNext(Vector	vector, Point	newPosition)
        {
	        if(_innerNodeIndex	==	-1)
	        {
		        //	Moving all node
		        _polygon.Location	+=	vector;
		        // Each extra node is converted to absolute, moved back by the same vector and
		        // stored relative again, which offsets it against the main node's shift.
		        var	extraNodes	=	PolygonProperties.ExtraNodes(_polygon).ToList();
		        var	n	=	extraNodes.Count;
		        for(var	i	=	0; i	<	n; i++)
		        {
			        var absExtra	=	_polygon.AbsoluteLocation(extraNodes[i]);
			        PolygonProperties.ReplaceExtraNode(_polygon, i, _polygon.RelativeLocation(absExtra - vector));
		        }
	        }
	        else
	        {
		        //	Moving inner node
		        PolygonProperties.ReplaceExtraNode(_polygon, _innerNodeIndex, _polygon.RelativeLocation(newPosition));
	        }
        }

        public void Stop()
        {
	    }

        public void Restore()
        {
	        if(_innerNodeIndex	==	-1)
	        {
		        //	Restoring all node
		        var vector	=	_polygon.Location - _initialPosition;
		        _polygon.Location	=	_initialPosition;
		        var	extraNodes	=	PolygonProperties.ExtraNodes(_polygon).ToList();
		        var	n	=	extraNodes.Count;
		        for(var	i	=	0; i	<	n; i++)
		        {
			        var absExtra	=	_polygon.AbsoluteLocation(extraNodes[i]);
			        PolygonProperties.ReplaceExtraNode(_polygon, i, _polygon.RelativeLocation(absExtra + vector));
		        }
	        }
	        else
	        {
		        //	Restoring inner node
		        PolygonProperties.ReplaceExtraNode(_polygon, _innerNodeIndex, _initialPosition);
	        }
        }

        public	IVisualObjectMovementHandler	CreateNew()
        {
	        return new PolygonMovementHandler();
        }

        #endregion
    }
}
