/*
 * For a clicked rib item, replaces the selection with all visible rib items. One named container
 * command first clears the selection and then adds them.
 */
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    class RibItemsSelector : ISimilarObjectsSelector
    {
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "All equipment" : "Все объекты на выработках"; }
        }

        public double Priority
        {
            get { return 1; }
        }

        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is IRibItem;
        }

        public void SelectSimilarObjects(IVisualObject visualObject)
        {
            // The clicked item only decides applicability; which items get selected depends on
            // visibility alone.
            IoC.Scene.PostponeSelectedObjectChanged(() =>
            {
                string cmdStr = IoC.LanguageIsEnglish ? "Selecting all equipment" : "Выделение всех объектов на выработках";
                new ContainerCommand(cmdStr, new ClearSelectionCommand(),
                    new AddSelectedObjectsCommand(IoC.Scene.VisibleRibItems().ToArray())).Execute().Register();
            });
        }
    }

}
