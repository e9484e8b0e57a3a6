/*
 * Undoable command that selects every visible object. It records only the objects it newly
 * selected, so undo deselects just those and leaves earlier selections intact.
 */
namespace BRASAREX.WelmeRen.Common
{
	using System.Collections.Generic;
	using System.Linq;

	public class SelectAllCommand : SceneCommandBase
	{
		private readonly System.Collections.Generic.List<IVisualObject> _selectedObjects = new System.Collections.Generic.List<IVisualObject>();

		public override string DisplayName {
			get {
				if (!IoC.LanguageIsEnglish)
					return "Выделение всех объектов";
				return "Selecting all objects";
			}
		}

		protected override bool ExecuteInternal()
		{
			List<IVisualObject> list = IoC.Scene.VisibleObjects().ToList();
			for (int i = 0; i < list.Count; i++) {
				IVisualObject visualObject = list[i];
				if (!visualObject.IsSelected)
					_selectedObjects.Add(visualObject);
			}
			IoC.Scene.AddSelectedObject(_selectedObjects.ToArray());
			// The result is false when every visible object was already selected or none are
			// visible, so nothing gets registered.
			return _selectedObjects.Any();
		}

		protected override void UndoInternal()
		{
			IoC.Scene.RemoveSelectedObject(_selectedObjects.ToArray());
		}
	}
}
