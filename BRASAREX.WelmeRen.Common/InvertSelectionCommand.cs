/*
 * Undoable command that flips the selection across visible objects. It splits them into selected
 * and unselected lists, selects the second list and deselects the first, and undo swaps the two
 * calls back.
 */
namespace BRASAREX.WelmeRen.Common
{
	using System.Collections.Generic;
	using System.Linq;

	public class InvertSelectionCommand : SceneCommandBase
	{
		private readonly System.Collections.Generic.List<IVisualObject> _previouslySelectedObjects = new System.Collections.Generic.List<IVisualObject>();

		private readonly System.Collections.Generic.List<IVisualObject> _newlySelectedObjects = new System.Collections.Generic.List<IVisualObject>();

		public override string DisplayName {
			get {
				if (!IoC.LanguageIsEnglish)
					return "Инвертирование выделения";
				return "Inverting the selection";
			}
		}

		protected override bool ExecuteInternal()
		{
			// Only visible objects are considered, so hidden objects keep whatever selection they
			// had.
			List<IVisualObject> list = IoC.Scene.VisibleObjects().ToList();
			for (int i = 0; i < list.Count; i++) {
				IVisualObject visualObject = list[i];
				if (visualObject.IsSelected)
					_previouslySelectedObjects.Add(visualObject);
				else
					_newlySelectedObjects.Add(visualObject);
			}
			IoC.Scene.AddSelectedObject(_newlySelectedObjects.ToArray());
			IoC.Scene.RemoveSelectedObject(_previouslySelectedObjects.ToArray());
			// For example, with A selected and B and C not, B and C become selected and A is
			// deselected; the result is false only when nothing is visible.
			return _previouslySelectedObjects.Any() || _newlySelectedObjects.Any();
		}

		protected override void UndoInternal()
		{
			IoC.Scene.AddSelectedObject(_previouslySelectedObjects.ToArray());
			IoC.Scene.RemoveSelectedObject(_newlySelectedObjects.ToArray());
		}
	}
}
