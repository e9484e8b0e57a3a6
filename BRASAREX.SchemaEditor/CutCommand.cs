/*
 * Cuts the scene's current selection. The selected objects, and the reference marks they carry,
 * are given to the clipboard with the cut flag set. Then the selection is cleared and each
 * selected rib or node is deleted through one container command, so undo can reverse the deletions
 * together. Execute and undo both work through the IoC scene and clipboard.
 */
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
  internal class CutCommand : SceneCommandBase
  {
    /// <summary>
    /// Snapshot of the selection taken at execute time; it is also assigned as the clipboard's
    /// object list.
    /// </summary>
    private readonly List<IVisualObject> _deletedObjects = new List<IVisualObject>();

    public override string DisplayName => IoC.LanguageIsEnglish ? "Cutting objects to the clipboard" : "Вырезание объектов в буфер обмена";
    private ClearSelectionCommand _clearSelectionCommand = new ClearSelectionCommand();
    private ContainerCommand _deleteAllObjectsCommand = new ContainerCommand();

    protected override bool ExecuteInternal()
    {
      if ( IoC.Scene == null || IoC.Clipboard == null )
        return false;
      var clipboard = IoC.Clipboard;
      _deletedObjects.Clear();
      // ToList copies the selection before it is cleared below, so clearing the selection leaves
      // this list intact.
      _deletedObjects.AddRange( IoC.Scene.SelectedObjects.ToList() );
      if ( clipboard != null )
      {
        clipboard.IsCut = true;
        clipboard.Objects = _deletedObjects;
        // Reference marks are gathered here, while the ribs and nodes still hold them, before the
        // deletions below run.
        clipboard.PostObjects = PostCutObjects();
      }
      IoC.Scene.PostponeSelectedObjectChanged( () =>
      {
        // Selection is cleared before the delete commands are built and run, so no object being
        // deleted stays selected.
        _clearSelectionCommand.Execute();
        for ( int i = 0; i < _deletedObjects.Count; i++ )
        {
          var obj = _deletedObjects[i];
          // Only ribs and nodes get a delete command; other selected objects go to the clipboard
          // but remain in the scene.
          if ( obj is IRib || obj is INode )
          {
            var deleteCommand = new BRASAREX.WelmeRen.Common.DeleteCommand( obj );
            _deleteAllObjectsCommand.Add( deleteCommand );
          }
        }
        _deleteAllObjectsCommand.Execute();
      } );
      // Success follows the container of delete commands, not the clipboard update.
      return _deleteAllObjectsCommand.IsExecuted;
    }

    protected override void UndoInternal()
    {
      // Deleted objects come back first, then the clipboard copies are dropped; the selection is
      // restored only when a scene is set.
      _deleteAllObjectsCommand.Undo();
      IoC.Clipboard?.ClearCopies();
      if ( IoC.Scene != null )
        _clearSelectionCommand.Undo();
    }

    /// <summary>
    /// Collects reference marks keyed by Id: NodeRefMarks for ribs, and RefMarks only for nodes
    /// where IsPosition holds. A mark whose Id was already added is skipped, so each Id keeps the
    /// first mark met.
    /// </summary>
    private Dictionary<System.Guid, IVisualObject> PostCutObjects()
    {
      var postCutObjects = new Dictionary<System.Guid, IVisualObject>();
      foreach ( var obj in _deletedObjects )
      {
        if ( obj is IRib rib )
        {
          var refMarks = rib.NodeRefMarks.ToList();
          foreach ( var refMark in refMarks.Where( refMark => !postCutObjects.ContainsKey( refMark.Id ) ) )
            postCutObjects.Add( refMark.Id, refMark );
          continue;
        }
        if ( obj is INode node && node.IsPosition() )
        {
          var refMarks = node.RefMarks.ToList();
          foreach ( var refMark in refMarks.Where( refMark => !postCutObjects.ContainsKey( refMark.Id ) ) )
            postCutObjects.Add( refMark.Id, refMark );
        }
      }
      return postCutObjects;
    }
  }
}
