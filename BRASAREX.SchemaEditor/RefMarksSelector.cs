/*
 * For a clicked reference mark, replaces the selection with the reference marks of every visible
 * node. The marks are gathered into one array and added by a single command after the clear.
 */
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{

    public class RefMarksSelector : ISimilarObjectsSelector
    {
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "All refMarks on the schema" : "Все выноски на схеме"; }
        }

        public double Priority
        {
            get { return 1; }
        }

        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is INodeRefMark;
        }

        public void SelectSimilarObjects(IVisualObject visualObject)
        {
            IoC.Scene.PostponeSelectedObjectChanged(() =>
            {
                string cmdStr = IoC.LanguageIsEnglish ? "Selecting all visible refMarks" : "Выделение всех видимых выносок";
                // SelectMany flattens each visible node's RefMarks, so nodes without marks add
                // nothing. The clicked mark only decides applicability.
                var refMarks =
                    IoC.Scene.VisibleNodes()
                        .SelectMany(node => node.RefMarks)
                        .ToArray();
                
                new ContainerCommand(cmdStr,new ClearSelectionCommand(),
                    new AddSelectedObjectsCommand(refMarks)).Execute().Register();
            });
        }
    }

}
