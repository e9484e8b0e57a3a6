/*
 * Deletes the selected vertex handle of a polygon and can undo the deletion. IsApplicable finds
 * the selected inner node and caches it in the instance, so Delete and Restore act on whatever the
 * last IsApplicable call found. CreateNew gives a fresh instance with no cached state.
 */
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Polygon
{
    internal class PolygonInnerNodeDeleteHandler: IVisualObjectDeleteHandler
    {
        /// <summary>
        /// Index 0 stands for the polygon's own Location; an index k above 0 maps to extra node
        /// k-1.
        /// </summary>
        private PolygonInnerNode _innerNode;
        private Point _deletedFirstNodeLocation;

        public double Priority => 10;

	    public bool IsForInnerSelection => true;

	    public bool IsApplicable(IVisualObject visualObject)
        {
	        var node	=	visualObject as INode;
	        
	        if(node	==	null)
		        return	false;
	        
	        if(!(node.Template	is	Polygon))
		        return	false;

	        _innerNode	=	((Polygon)node.Template).InnerNodes.FirstOrDefault(n => n.IsSelected);
	        return	_innerNode	!=	null;
        }

        public bool Delete(IVisualObject visualObject)
        {
	        if(_innerNode	==	null)
		        return	false;
	        
	        if(_innerNode.InnerNodeIndex	>	0)
	        {
		        //	We can safely delete the inner node
		        PolygonProperties.RemoveExtraNode(_innerNode.Polygon, _innerNode.InnerNodeIndex - 1);
	        }
	        else
	        {
		        // Removing the origin vertex promotes the first extra node: Location moves to that
		        // node's absolute position, and each later extra node is stored minus its offset.
		        // For example, extras (10,0),(10,10) become a Location at the absolute position of
		        // (10,0) with a single extra (0,10).
		        var extraNodes	=	PolygonProperties.ExtraNodes(_innerNode.Polygon);
		        if(extraNodes.Count	>	0)
		        {
			        //	We need to move the first point to the location of the inner node and reposition the rest
			        _deletedFirstNodeLocation	=	extraNodes[0];
			        PolygonProperties.RemoveExtraNode(_innerNode.Polygon, 0);
			        _innerNode.Polygon.Location	=	_innerNode.Polygon.AbsoluteLocation(_deletedFirstNodeLocation);
			        for(var	i	=	1; i	<	extraNodes.Count; i++)
			        {
				        PolygonProperties.ReplaceExtraNode(_innerNode.Polygon, i - 1, (Point)(extraNodes[i] - _deletedFirstNodeLocation));
			        }
		        }
	        }
	        // Selection is cleared so the deleted handle no longer counts as selected.
	        _innerNode.IsSelected	=	false;
	        return	true;
        }

        public	void	Restore()
        {
	        if(_innerNode	==	null)
		        return;
	        
	        if(_innerNode.InnerNodeIndex	>	0)
	        {
		        PolygonProperties.AddExtraNode(_innerNode.Polygon, _innerNode.Location, _innerNode.InnerNodeIndex - 1);
	        }
	        else
	        {
		        // Reverses the origin deletion: the extras are shifted back by the saved offset,
		        // the saved node is reinserted at index 0, and Location moves by the negated
		        // offset.
		        var	extraNodes	=	PolygonProperties.ExtraNodes(_innerNode.Polygon);
		        for(var	i	=	0; i	<	extraNodes.Count; i++)
		        {
			        PolygonProperties.ReplaceExtraNode(_innerNode.Polygon, i, extraNodes[i] + (Vector)_deletedFirstNodeLocation);
		        }
		        PolygonProperties.AddExtraNode(_innerNode.Polygon, _deletedFirstNodeLocation, 0);
		        _innerNode.Polygon.Location	=	_innerNode.Polygon.AbsoluteLocation(new Point(-_deletedFirstNodeLocation.X, -_deletedFirstNodeLocation.Y));
	        }
        }

        public	IVisualObjectDeleteHandler	CreateNew()
        {
	        return	new PolygonInnerNodeDeleteHandler();
        }
    }
}
