/*
 * Undoable change of the file attached to a node. On both execute and undo, the node's document id
 * is replaced, its document update time is saved, and every registered attachment handler is
 * called with the node.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
  internal class SetNodeDocumentCommand : SceneCommandBase
  {
    public INode Node { get; private set; }
    public string NewFileId { get; private set; }
    public string OldFileId { get; private set; }
    public override string DisplayName => IoC.LanguageIsEnglish ? "Setting attached file" : "Задание прикрепленного файла";

    /// <summary>
    /// Unlike node, fileId is not checked for null.
    /// </summary>
    public SetNodeDocumentCommand( INode node, string fileId )
    {
      if ( node == null )
        throw new System.ArgumentNullException( nameof( node ) );
      Node = node;
      NewFileId = fileId;
    }

    protected override bool ExecuteInternal()
    {
      OldFileId = Node.DocumentId;
      // Setting the id the node already has changes nothing and reports failure; for example,
      // changing id A to A returns false.
      if ( OldFileId == NewFileId )
        return false;
      Node.DocumentId = NewFileId;
      Node.SaveDocumentUpdateTime();
      InvokeHandlers();
      return true;
    }

    private void InvokeHandlers()
    {
      foreach ( var handler in IoC.AttachmentHandlers() )
        handler.Attach( Node );
    }

    protected override void UndoInternal()
    {
      Node.DocumentId = OldFileId;
      Node.SaveDocumentUpdateTime();
      InvokeHandlers();
      // Only undo raises the scene's change event for the node.
      IoC.Scene.RaiseVisualObjectChanged( Node );
    }
  }
}
