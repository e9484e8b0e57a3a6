/*
 * Starting from a position or copy, selects every position whose accident type matches that of the
 * clicked object's main position, plus all copies of each. The accident type is read immediately.
 * The scene scan runs later inside the postponed callback, so it sees the nodes present when that
 * callback runs.
 */
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using static BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.EmergencyPlan
{
    internal class PositionsWithTheSameAccidentTypeSelector : ISimilarObjectsSelector
    {
        public string DisplayName => LanguageIsEnglish ? "The same accident type" : "Одинаковый тип аварии";

        public double Priority => 4;

        public bool IsApplicable(IVisualObject visualObject)
        {
            return (visualObject as INode)?.ItemCode == Position.CodeValue || (visualObject as INode)?.ItemCode == PositionCopy.CodeValue;
        }

        public void SelectSimilarObjects(IVisualObject visualObject)
        {
            INode node = visualObject as INode;
            if (node == null)
                return;

            // A copy is mapped to its main position first, so clicking a copy compares by the main
            // position's accident type.
            var currentPositionAccidentType = PositionProperties.AccidentType(PositionProperties.MainPosition(node));
            Scene.PostponeSelectedObjectChanged(() =>
            {
                // Only nodes with the position code are scanned; copies join through their main
                // position below. For example, two matching positions with one copy each give four
                // selected nodes.
                var positions = Scene.Nodes(Position.CodeValue).Where((p) => PositionProperties.AccidentType(p) == currentPositionAccidentType).ToArray();
                List<INode> selected = new List<INode>();
                foreach (var position in positions)
                {
                    selected.Add(position);
                    // Each position is followed by its copies, which keeps each group together in
                    // the selection.
                    selected.AddRange(PositionProperties.Copies(position));
                }

                string displayName = LanguageIsEnglish ? "Selecting hazards of the same accident type" : "Выделение позиции того же типа";
                new ContainerCommand(displayName, new ClearSelectionCommand(), new AddSelectedObjectsCommand(selected.ToArray())).Execute().Register();
            });
        }
    }
}
