/*
 * Starting from any position or copy, selects every visible position and copy in the scene,
 * whichever one was clicked. The candidate list is collected before the postponed callback runs.
 * The callback then executes and registers one command that clears the selection and adds the
 * candidates.
 */
using BRASAREX.WelmeRen.Common;
using static BRASAREX.WelmeRen.Common.IoC;
using System;
using System.Linq;

namespace BRASAREX.EmergencyPlan
{
    public class PositionsWithAllCopiesSelector : ISimilarObjectsSelector
    {
        public string DisplayName => LanguageIsEnglish ? "Object on the scheme: all positions with copies" : "Объект на схеме: все позиции с копиями";

        public double Priority => 10;

        public bool IsApplicable(IVisualObject visualObject) => (visualObject as INode)?.ItemCode == Position.CodeValue || (visualObject as INode)?.ItemCode == PositionCopy.CodeValue;
        public void SelectSimilarObjects(IVisualObject visualObject)
        {
            // Only visible nodes are taken; the array is fixed at this point, before the postponed
            // callback runs.
            var positsions = Scene.VisibleNodes().Where((item) => item.ItemCode == Position.CodeValue || item.ItemCode == PositionCopy.CodeValue).ToArray();
            Scene.PostponeSelectedObjectChanged(() =>
            {
                string displayName = LanguageIsEnglish ? "Selection of positions and their copies" : "Выделение позиций и их копий";
                // The clear runs first, so the previous selection is replaced rather than
                // extended.
                new ContainerCommand(displayName, new ClearSelectionCommand(), new AddSelectedObjectsCommand(positsions)).Execute().Register();
            });
        }
    }
}
