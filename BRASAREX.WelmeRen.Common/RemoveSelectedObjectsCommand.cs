/*
 * Undoable command that deselects the given objects. It records only those actually selected, so
 * undo reselects exactly them. Unlike the add command, it changes the selection immediately.
 */
namespace BRASAREX.WelmeRen.Common
{
	using System;
	using System.Linq;

	public class RemoveSelectedObjectsCommand : SceneCommandBase
	{
		private readonly IVisualObject[] _objectsToDeselect;

		private System.Collections.Generic.List<IVisualObject> _reallyUnselectedObjects = new System.Collections.Generic.List<IVisualObject>();

		public override string DisplayName {
			get {
				if (!IoC.LanguageIsEnglish)
					return "Снятие выделения с объектов";
				return "Deselecting objects";
			}
		}

		public RemoveSelectedObjectsCommand(params IVisualObject[] objectsToDeselect)
		{
			if (objectsToDeselect == null) {
				throw new System.ArgumentNullException("objectsToDeselect");
			}
			_objectsToDeselect = objectsToDeselect;
		}

		protected override bool ExecuteInternal()
		{
			// Objects that were not selected at execute time are skipped, so they stay unselected
			// after undo.
			_reallyUnselectedObjects.AddRange(_objectsToDeselect.Where((IVisualObject o) => o.IsSelected));
			IoC.Scene.RemoveSelectedObject(_reallyUnselectedObjects.ToArray());
			// Returns false when none were selected, so the command is neither executed nor
			// registrable.
			return _reallyUnselectedObjects.Any();
		}

		protected override void UndoInternal()
		{
			IoC.Scene.AddSelectedObject(_reallyUnselectedObjects.ToArray());
		}
	}
}
