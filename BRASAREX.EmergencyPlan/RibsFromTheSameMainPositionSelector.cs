/*
 * Starting from a rib, selects every rib in the location of the position that paints it. The
 * position is found immediately, and if there is none nothing happens. Inside the postponed
 * callback, the position's rib references are mapped back to scene ribs by id. Missing ribs are
 * dropped, and then one command clears the selection and adds the rest.
 */
using System.Linq;
using BRASAREX.WelmeRen.Common;
using static BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.EmergencyPlan
{
    internal class RibsFromTheSameMainPositionSelector : ISimilarObjectsSelector
    {
        public string DisplayName => LanguageIsEnglish ? "The same hazard's location" : "Место действия позиции";

        public double Priority => 10;

        public bool IsApplicable(IVisualObject visualObject) => visualObject is IRib;

        public void SelectSimilarObjects(IVisualObject visualObject)
        {
            IRib rib = visualObject as IRib;
            if (rib == null)
                return;

            var mainPosition = RibProperties.PaintingPosition(rib);
            if (mainPosition == null)
                return;

            Scene.PostponeSelectedObjectChanged(() =>
            {
                // A reference whose rib is not found in the scene maps to null and is filtered
                // out.
                var ribs = PositionProperties.Ribs(mainPosition).ToList().Select((r) => Scene.Rib(r.RibId)).Where((r) => r != null).ToArray();
                string displayName = LanguageIsEnglish ? "Selecting the hazard's location's airways" : "Выделение места действия позиции";
                new ContainerCommand(displayName, new ClearSelectionCommand(), new AddSelectedObjectsCommand(ribs)).Execute().Register();
            });
        }
    }
}
