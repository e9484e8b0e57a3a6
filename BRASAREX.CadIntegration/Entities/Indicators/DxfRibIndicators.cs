/*
 * Supplies the rib specifics to the indicator drawer. Elevation comes from the first segment's
 * start node and level elevation from the rib's layer. It also decides where the text stack begins
 * and how it is turned.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;

namespace BRASAREX.CadIntegration.Entities.Indicators
{
    public class DxfRibIndicators : DxfVisualObjectIndicators
    {
        protected override double GetElevation(IVisualObject visualObject)
        {
            // Non-IRib input, null included, raises ArgumentNullException.
            if (!(visualObject is IRib rib))
            {
                throw new ArgumentNullException(nameof(rib));
            }

            return rib.FirstSegment.FromNode.Elevation;
        }

        protected override double GetLevelElevation(IVisualObject visualObject)
        {
            if (!(visualObject is IRib rib))
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // The cast throws InvalidCastException if the rib does not implement
            // ILayerLevelObject.
            return ((ILayerLevelObject)rib).Layer.Elevation;
        }

        protected override void IndicatorsAutoLocation(IVisualObject visualObject, out Point indicatorsBottomCenter, out double rotationAngle, out double verticalOffset)
        {
            if (!(visualObject is IRib rib))
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // Text starts half the rib thickness plus 2 away from the anchor.
            verticalOffset = rib.Thickness / 2 + 2;
            var indicatorsRefMarkLocation = rib.IndicatorsRefMarkLocation();
            // With a reference mark, the text anchors at IndicatorsLocation at −90°; otherwise it
            // follows the direction of a segment.
            if (indicatorsRefMarkLocation != null)
            {
                indicatorsBottomCenter = rib.IndicatorsLocation();
                rotationAngle = -90;
            }
            else
            {
                var idx = rib.IndicatorsSegmentIndex();
                var segments = rib.Segments;
                if (idx >= 0 && idx < segments.Count)
                {
                    var segment = segments[idx];
                    var len = segment.Length;
                    var offset = rib.IndicatorsSegmentOffset();
                    // Offsets past the segment's end snap to ToNode. On a segment 20 long, offset
                    // 25 anchors at ToNode, while offset 5 anchors a quarter of the way along.
                    if (offset <= len)
                    {
                        indicatorsBottomCenter = segment.FromNode.Location + segment.NormalizedDirection() * offset;
                    }
                    else
                    {
                        indicatorsBottomCenter = segment.ToNode.Location;
                    }
                    rotationAngle = segment.RotationAngle;
                }
                else
                {
                    // An out-of-range index falls back to the longest segment's midpoint, or to
                    // the origin at 0° when the rib has no segment.
                    var segment = rib.LongestSegment();
                    if (segment == null)
                    {
                        indicatorsBottomCenter = new Point();
                        rotationAngle = 0;
                    }
                    else
                    {
                        indicatorsBottomCenter = segment.MiddlePoint;
                        rotationAngle = segment.RotationAngle;
                    }
                }
            }
        }
    }
}
