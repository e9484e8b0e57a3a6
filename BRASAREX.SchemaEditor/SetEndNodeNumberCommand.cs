/*
 * Undoable renumbering of a rib end node. Execute saves the current number and writes the new one,
 * and undo writes the saved number back. Both raise the scene's change event and redraw the node.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
  internal class SetEndNodeNumberCommand : SceneCommandBase
  {
    public IRibEndNode EndNode { get; private set; }
    public string NewNumber { get; private set; }
    public string OldNumber { get; private set; }

    public override string DisplayName => IoC.LanguageIsEnglish ? "Numbering the nodes" : "Задание номеров узлов";

    public SetEndNodeNumberCommand( IRibEndNode endNode, string newNumber )
    {
      // Neither argument may be null; an empty string is still accepted as a number.
      if ( endNode == null )
        throw new System.ArgumentNullException( nameof( endNode ) );
      if ( newNumber == null )
        throw new System.ArgumentNullException( nameof( newNumber ) );
      EndNode = endNode;
      NewNumber = newNumber;
    }

    protected override bool ExecuteInternal()
    {
      // Read at execute time rather than in the constructor, so it holds the node's number as it
      // was when the command ran.
      OldNumber = EndNode.Number;
      EndNode.Number = NewNumber;
      IoC.Scene.RaiseVisualObjectChanged( EndNode );
      EndNode.Render( false );
      return true;
    }

    protected override void UndoInternal()
    {
      EndNode.Number = OldNumber;
      IoC.Scene.RaiseVisualObjectChanged( EndNode );
      EndNode.Render( false );
    }
  }
}
