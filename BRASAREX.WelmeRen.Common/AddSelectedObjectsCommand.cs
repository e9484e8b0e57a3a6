/*
 * Undoable command that adds the given objects to the scene selection. It records only the objects
 * not already selected, so undo deselects exactly those. The selection change itself waits for the
 * UI idle callback.
 */
namespace BRASAREX.WelmeRen.Common
{
	using System;
	using System.Linq;

	public class AddSelectedObjectsCommand : SceneCommandBase
	{
		private readonly IVisualObject[] _objectsToSelect;

		private System.Collections.Generic.List<IVisualObject> _reallySelectedObjects = new System.Collections.Generic.List<IVisualObject>();

		public AddSelectedObjectsCommand(params IVisualObject[] objectsToSelect)
		{
			if (objectsToSelect == null) {
				throw new System.ArgumentNullException("objectsToSelect");
			}
			_objectsToSelect = objectsToSelect;
		}

		public override string DisplayName {
			get {
				if (!IoC.LanguageIsEnglish)
					return "Выделение объектов";
				return "Selecting objects";
			}
		}

		protected override bool ExecuteInternal()
		{
			// Objects are filtered at execute time, so objects that were already selected stay
			// selected after Undo.
			_reallySelectedObjects.AddRange(_objectsToSelect.Where((IVisualObject o)=> !o.IsSelected));
			UIHelpers.InvokeOnIdle((System.Action)delegate
			{
				IoC.Scene.AddSelectedObject(_reallySelectedObjects.ToArray());
			});
			// The result comes from the recorded list straight away, before the idle callback
			// runs; an empty list leaves the command unexecuted and Register returns false.
			return _reallySelectedObjects.Any();
		}

		protected override void UndoInternal()
		{
			IoC.Scene.RemoveSelectedObject(_reallySelectedObjects.ToArray());
		}
	}
}
