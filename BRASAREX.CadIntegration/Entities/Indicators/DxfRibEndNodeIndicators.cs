/*
 * Supplies the end-node specifics to the indicator drawer: both elevations and the place where the
 * text stack starts.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Linq;
using System.Windows;

namespace BRASAREX.CadIntegration.Entities.Indicators
{
    public class DxfRibEndNodeIndicators : DxfVisualObjectIndicators
    {
        protected override double GetElevation(IVisualObject visualObject)
        {
            // Any object that is not an IRibEndNode, null or not, raises ArgumentNullException;
            // the same check guards all three overrides.
            if (!(visualObject is IRibEndNode ribEndNode))
            {
                throw new ArgumentNullException(nameof(ribEndNode));
            }

            return ribEndNode.Elevation;
        }

        protected override double GetLevelElevation(IVisualObject visualObject)
        {
            if (!(visualObject is IRibEndNode ribEndNode))
            {
                throw new ArgumentNullException(nameof(ribEndNode));
            }

            // Uses the layer elevation of the first adjacent rib, or 0 when the node has none.
            return ribEndNode.AdjacentRibs.FirstOrDefault()?.Layer.Elevation ?? 0;
        }

        protected override void IndicatorsAutoLocation(IVisualObject visualObject, out Point indicatorsBottomCenter, out double rotationAngle, out double verticalOffset)
        {
            if (!(visualObject is IRibEndNode ribEndNode))
            {
                throw new ArgumentNullException(nameof(ribEndNode));
            }

            indicatorsBottomCenter = ribEndNode.Location;
            // Text always stacks from the node centre at −90°, starting just outside the node at
            // its radius plus 2.
            rotationAngle = -90;
            verticalOffset = ribEndNode.Radius + 2;
        }
    }
}
