/*
 * Offers a "select similar" action for end nodes connected to the atmosphere. IsApplicable accepts
 * only such a node. SelectSimilarObjects then replaces the current selection with every visible
 * end node whose HasAtmosphere is set, using one named container command.
 */
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    class AtmosphereNodesSelector : ISimilarObjectsSelector
    {
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "End nodes connected to the atmosphere" : "Конечные вершины, связанные с атмосферой"; }
        }

        public double Priority
        {
            get { return 1.5; }
        }

        public bool IsApplicable(IVisualObject visualObject)
        {
            // The is-check runs first, so the as-cast never yields null here and any other object
            // simply returns false.
            return visualObject is IRibEndNode && (visualObject as IRibEndNode).HasAtmosphere;
        }

        public void SelectSimilarObjects(IVisualObject visualObject)
        {
            // The clicked object only gates applicability. The selection is rebuilt from the
            // scene's visible end nodes, so hidden ones are left out.
            IoC.Scene.PostponeSelectedObjectChanged(() =>
            {
                string cmdStr = IoC.LanguageIsEnglish ? "Selecting end nodes connected to the atmosphere" : "Выделение конечных узлов, связанных с атмосферой";
                new ContainerCommand(cmdStr, new ClearSelectionCommand(),
                    new AddSelectedObjectsCommand(
                        IoC.Scene.VisibleRibEndNodes().Where(n => n.HasAtmosphere).ToArray())).Execute().Register();
            });
        }
    }

}
