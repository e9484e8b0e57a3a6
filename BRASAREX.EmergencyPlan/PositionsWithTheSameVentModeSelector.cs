/*
 * Selects every position whose vent type matches that of the clicked object's main position,
 * together with their copies. IsApplicable stores the tested object in _position, and DisplayName
 * reads that field to choose the label. The name therefore reflects only the object most recently
 * passed to IsApplicable. The selection runs postponed as one registered command that clears the
 * selection and then adds the group.
 */
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using static BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.EmergencyPlan
{
    internal class PositionsWithTheSameVentModeSelector : ISimilarObjectsSelector
    {
        /// <summary>
        /// Shared across calls; every IsApplicable call overwrites it, with null when the object is
        /// not a node.
        /// </summary>
        INode _position;
        public string DisplayName
        {
            get
            {
                // The label stays empty until a node has been tested.
                if (_position == null)
                    return "";

                // Only VentTypes.Regular gives the non-reversing label; any other vent type gives
                // the reversing label.
                return PositionProperties.VentType(PositionProperties.MainPosition(_position)) == VentTypes.Regular ? 
                    (LanguageIsEnglish ? "Not reversing the airflow" : "Безреверсивные позиции") : 
                    (LanguageIsEnglish ? "Reversing the airflow" : "Реверсивные позиции");
            }
        }

        public double Priority => 3;

        public bool IsApplicable(IVisualObject visualObject)
        {
            // This assignment is a side effect that DisplayName depends on.
            _position = visualObject as INode;
            if (_position == null)
                return false;

            return _position.ItemCode == Position.CodeValue ||
                   _position.ItemCode == PositionCopy.CodeValue;
        }

        public void SelectSimilarObjects(IVisualObject visualObject)
        {
            INode node = visualObject as INode;
            if (node == null)
                return;

            // Despite its name, this variable holds the main position's vent type.
            var currentPositionBorderCount = PositionProperties.VentType(PositionProperties.MainPosition(node));
            Scene.PostponeSelectedObjectChanged(() =>
            {
                // Only positions are scanned here; their copies are added per position below.
                var positions = Scene.Nodes(Position.CodeValue).Where((p) => PositionProperties.VentType(p) == currentPositionBorderCount).ToArray();
                List<INode> selected = new List<INode>();
                foreach (var position in positions)
                {
                    selected.Add(position);
                    selected.AddRange(PositionProperties.Copies(position));
                }

                string displayName = LanguageIsEnglish ? "Selecting hazards of the same type" : "Выделение позиций того же типа";
                new ContainerCommand(displayName, new ClearSelectionCommand(), new AddSelectedObjectsCommand(selected.ToArray())).Execute().Register();
            });
        }
    }
}
