/*
 * Deletes a node reference mark and builds a replacement on undo. IsApplicable finds the mark:
 * either the object itself, or the first selected mark of a node. Delete remembers the rib segment
 * the mark was attached to, then detaches and removes the mark. Restore creates a new mark on the
 * same node with the saved location, elevation and offset, and swaps it into the scene in place of
 * the old one.
 */
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
  internal class NodeRefMarkDeleteHandler : IVisualObjectDeleteHandler
  {
    private INodeRefMark _refMark;
    private IRibSegment _ribSegment;

    public double Priority => 5;
    public bool IsForInnerSelection => true;

    public bool IsApplicable(IVisualObject visualObject)
    {
      var refMark = visualObject as INodeRefMark;
      // A mark passed in directly qualifies only when its node IsPosition holds.
      if (refMark != null && refMark.Node.IsPosition())
      {
        _refMark = refMark;
        return true;
      }
      var node = visualObject as INode;
      if (node == null)
        return false;
      _refMark = node.RefMarks.FirstOrDefault(m => m.IsSelected);
      return _refMark != null;
    }

    public static void DeleteRefMark( INodeRefMark refMark )
    {
      if ( refMark == null )
        throw new System.ArgumentNullException( nameof(refMark) );
      // The segment link is cut before the mark is removed by its index in the node's list.
      refMark.RibSegment = null;
      refMark.Node.RemoveRefMark( refMark.Node.RefMarks.ToList().IndexOf( refMark ) );
      refMark.IsSelected = false;
    }

    public bool Delete(IVisualObject visualObject)
    {
      if ( _refMark == null )
        return false;
      // Read before DeleteRefMark sets RibSegment to null; otherwise the segment would be lost for
      // Restore.
      _ribSegment = _refMark.RibSegment;
      DeleteRefMark( _refMark );
      return true;
    }

    public void Restore()
    {
      if ( _refMark == null )
        return;
      // A new mark is built rather than reinserting the old one, so afterwards the old object is
      // removed from the scene and the new one added.
      var newMark = _refMark.Node.AddRefMark( _refMark.Location, _refMark.Elevation, false );
      newMark.RibSegmentOffset = _refMark.RibSegmentOffset;
      if ( _ribSegment != null ) 
      {
        _ribSegment.AddNodeRefMark( newMark );
        _refMark.RecalculateLocation();
        _ribSegment.Rib.UpdateGeometry();
      }

      IoC.Scene.RemoveVisualObject( _refMark );
      IoC.Scene.AddVisualObject( newMark );
    }

    public IVisualObjectDeleteHandler CreateNew()
    {
      return new NodeRefMarkDeleteHandler();
    }
  }
}
