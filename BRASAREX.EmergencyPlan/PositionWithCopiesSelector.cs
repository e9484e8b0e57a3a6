/*
 * Starting from a position or one of its copies, selects the main position together with all of
 * its copies. The main position is resolved immediately. The selection change then runs inside
 * PostponeSelectedObjectChanged as one command that clears the selection, adds the objects and is
 * registered.
 */
using BRASAREX.WelmeRen.Common;
using static BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.EmergencyPlan
{
    internal class PositionWithCopiesSelector : ISimilarObjectsSelector
    {
        public string DisplayName => LanguageIsEnglish ? "All copies of the same hazard" : "Позиция вместе с ее копиями";

        public double Priority => 5;

        public bool IsApplicable(IVisualObject visualObject)
        {
            // An object that is not a node yields null and fails both comparisons.
            return (visualObject as INode)?.ItemCode == Position.CodeValue || (visualObject as INode)?.ItemCode == PositionCopy.CodeValue;
        }

        public void SelectSimilarObjects(IVisualObject visualObject)
        {
            INode node = visualObject as INode;
            if (node == null)
                return;

            var mainPosition = PositionProperties.MainPosition(node);
            Scene.PostponeSelectedObjectChanged(() =>
            {
                string displayName = LanguageIsEnglish ? "Selecting a hazard with its copies" : "Выделении позиции и ее копий";
                // Clearing runs first, so the result holds only this position group; the container
                // is executed and registered as one named command.
                new ContainerCommand(displayName, new ClearSelectionCommand(), new AddSelectedObjectsCommand(mainPosition), new AddSelectedObjectsCommand(PositionProperties.Copies(mainPosition).ToArray())).Execute().Register();
            });
            
        }
    }
}
