/*
 * Undoable command that empties the scene selection after recording what was selected, and on undo
 * reselects the recorded objects.
 */
namespace BRASAREX.WelmeRen.Common
{
	using System.Collections.Generic;
	using System.Linq;

	public class ClearSelectionCommand : SceneCommandBase
	{
		private readonly System.Collections.Generic.List<IVisualObject> _previouslySelectedObjects = new System.Collections.Generic.List<IVisualObject>();
		public override string DisplayName {
			get {
				if (!IoC.LanguageIsEnglish)
					return "Очистка выделения";
				return "Selection clearing";
			}
		}

		protected override bool ExecuteInternal()
		{
			// ToList copies the selection first, so clearing the scene does not alter the sequence
			// being walked.
			IoC.Scene.SelectedObjects.ToList().ForEach(delegate(IVisualObject selectedObject)
			{
				_previouslySelectedObjects.Add(selectedObject);
			});
			IoC.Scene.ClearSelection();
			// Returns false when nothing was selected, which leaves the command unexecuted.
			return _previouslySelectedObjects.Any();
		}

		protected override void UndoInternal()
		{
			IoC.Scene.AddSelectedObject(_previouslySelectedObjects.ToArray());
		}
	}
}
