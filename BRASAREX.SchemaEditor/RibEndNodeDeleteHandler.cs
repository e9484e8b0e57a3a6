/*
 * Deletes a rib end node by choosing a command in IsApplicable, based on how many ribs meet at the
 * node; Delete runs that command and Restore undoes it. When two ribs meet there, they are merged
 * into one. When one rib ends there, that rib loses the segment at the end where the node sits.
 * More than two ribs means the handler does not apply.
 */
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
  internal class RibEndNodeDeleteHandler : IVisualObjectDeleteHandler
  {
    private MergeTwoRibsCommand _mergeCommand;
    private DeleteRibFirstSegmentCommand _deleteFirstSegmentCommand;
    private DeleteRibLastSegmentCommand _deleteLastSegmentCommand;

    public bool IsForInnerSelection => true;
    public double Priority => 5;

    public bool IsApplicable( IVisualObject visualObject )
    {
      var endNode = visualObject as IRibEndNode;
      if ( endNode == null )
        return false;
      // Example: a node joining ribs R1 and R2 builds a merge of R1 and R2. A node that is the
      // FromNode of its only rib builds a first-segment delete.
      int adjacentRibCount = endNode.AdjacentRibs.Count();
      if ( adjacentRibCount > 2 )
        return false;
      if ( adjacentRibCount == 2 )
        _mergeCommand = new MergeTwoRibsCommand( endNode.AdjacentRibs.ElementAt( 0 ), endNode.AdjacentRibs.ElementAt( 1 ) );
      else if ( adjacentRibCount == 1 )
      {
        var rib = endNode.AdjacentRibs.ElementAt( 0 );
        if ( rib.FromNode == endNode )
          _deleteFirstSegmentCommand = new DeleteRibFirstSegmentCommand( rib );
        else if ( rib.ToNode == endNode )
          _deleteLastSegmentCommand = new DeleteRibLastSegmentCommand( rib );
      }
      // With no adjacent ribs, or a single rib that has the node at neither end, no command is
      // built, yet true is returned; Delete then returns false.
      return true;
    }

    public bool Delete( IVisualObject visualObject )
    {
      // Checked in a fixed order (merge, first segment, last segment); the first command found is
      // run and its IsExecuted returned.
      if ( _mergeCommand != null ) 
      {
        _mergeCommand.Execute();
        return _mergeCommand.IsExecuted;
      }
      if ( _deleteFirstSegmentCommand != null )
      {
        _deleteFirstSegmentCommand.Execute();
        return _deleteFirstSegmentCommand.IsExecuted;
      }
      if ( _deleteLastSegmentCommand != null )
      {
        _deleteLastSegmentCommand.Execute();
        return _deleteLastSegmentCommand.IsExecuted;
      }
      return false;
    }

    public void Restore()
    {
      if ( _mergeCommand != null )
        _mergeCommand.Undo();
      if ( _deleteFirstSegmentCommand != null )
        _deleteFirstSegmentCommand.Undo();
      if ( _deleteLastSegmentCommand != null )
        _deleteLastSegmentCommand.Undo();
    }

    public IVisualObjectDeleteHandler CreateNew()
    {
      return new RibEndNodeDeleteHandler();
    }
  }
}
