/*
 * Offers selecting everything on the clicked object's layer. After clearing the previous
 * selection, it adds each level's objects and its node reference marks, all inside one named
 * container command.
 */
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{

    internal class LayerObjectsSelector : ISimilarObjectsSelector
    {
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "All layer objects" : "Все объекты на слое";}
        }

        public double Priority
        {
            get { return 0.5;  }
        }

        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is ILayerLevelObject;
        }

        public void SelectSimilarObjects(IVisualObject visualObject)
        {
            var layerObject = visualObject as ILayerLevelObject;
            // IsApplicable already requires ILayerLevelObject; this guard makes a direct call with
            // another object do nothing.
            if (layerObject == null)
                return;

            IoC.Scene.PostponeSelectedObjectChanged(() =>
            {
                string cmdStr = IoC.LanguageIsEnglish ? "Selecting layer objects" : "Выделение объектов слоя";
                var cmd = new ContainerCommand(cmdStr,new ClearSelectionCommand());
                var layer = layerObject.Layer;
                foreach (var level in layer.Levels)
                {
                    // Each level contributes two commands, its AllObjects and then its reference
                    // marks. A layer with no levels leaves only the clearing step, so the
                    // selection ends up empty.
                    var refMarks = level.NodeRefMarks.ToArray();
                    cmd.Add(new AddSelectedObjectsCommand(level.AllObjects.ToArray()));
                    cmd.Add(new AddSelectedObjectsCommand(refMarks));
                }
                
                cmd.Execute().Register();
            });
        }
    }

}
