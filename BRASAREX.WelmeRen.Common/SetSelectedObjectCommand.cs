/*
 * Makes an object the scene's last selected one as an undoable command, recording the previous
 * selection so Undo can restore it. Selecting a node also calls PasteOperatingPart on it.
 */
namespace BRASAREX.WelmeRen.Common
{
    using BRASAREX;
    using System.Collections.Generic;
    using System.Linq;

    public class SetSelectedObjectCommand : SceneCommandBase
    {
        private readonly List<IVisualObject> _previouslySelectedObjects = new List<IVisualObject>();

        public SetSelectedObjectCommand(IVisualObject newSelectedObject)
        {
            NewSelectedObject = newSelectedObject;
        }

        public IVisualObject NewSelectedObject { get; private set; }

        public override string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Задание выделенного объекта";
                else
                    return "Setting the selected object";
            }
        }

        protected override bool ExecuteInternal()
        {
            // Reports failure when there is no new object and nothing is selected, because there
            // is nothing to change.
            if (NewSelectedObject == null && !IoC.Scene.SelectedObjects.Any())
            {
                return false;
            }
            // Snapshot of the current selection, which UndoInternal adds back.
            IoC.Scene.SelectedObjects.ToList().ForEach(selectedObject => _previouslySelectedObjects.Add(selectedObject));
            if (NewSelectedObject is INode)
            {
                (NewSelectedObject as INode).PasteOperatingPart();
            }
            IoC.Scene.LastSelected = NewSelectedObject;
            return true;
        }

        protected override void UndoInternal()
        {
            // A null new object was never selected, so there is nothing to remove.
            if (NewSelectedObject != null)
            {
                IoC.Scene.RemoveSelectedObject(NewSelectedObject);
            }
            IoC.Scene.AddSelectedObject(_previouslySelectedObjects.ToArray());
        }
    }
}
