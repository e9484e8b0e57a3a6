/*
 * Turns an object's displayed indicators into DXF text lines, optionally with a leader and an
 * underline. Subclasses decide through IndicatorsAutoLocation where the text goes, and they supply
 * the elevations: GetElevation for the lines and GetLevelElevation for the text. PrepareIndicator
 * is the entry point. DrawText builds the text with IndicatorsText, draws the lines through
 * DrawIndicatorLines in Relative mode, then stacks the text lines along the rotation angle.
 */
using BRASAREX.CadIntegration.Utilities;
using BRASAREX.Dxf;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

namespace BRASAREX.CadIntegration.Entities.Indicators
{
    public abstract class DxfVisualObjectIndicators
    {
        private readonly IGeolocationService Geolocation = IoC.Geolocation;

        private const int TextHeight = 5;

        protected abstract double GetElevation(IVisualObject visualObject);

        protected abstract double GetLevelElevation(IVisualObject visualObject);

        protected abstract void IndicatorsAutoLocation(IVisualObject visualObject,
            out Point indicatorsBottomCenter, out double rotationAngle,
            out double verticalOffset);

        [CanBeNull]
        public DxfEntities PrepareIndicator(IVisualObjectWithIndicators visualObject, string layerName)
        {
            // Returns null for a null object or an empty layer name, so callers must handle a null
            // result.
            if (visualObject is IVisualObjectWithIndicators obj && !string.IsNullOrEmpty(layerName))
            {
                return DrawText(obj, layerName);
            }

            return null;
        }

        private DxfEntities DrawText(IVisualObjectWithIndicators visualObject, string layerName)
        {
            this.IndicatorsAutoLocation(visualObject, out var bottomCenter, out var rotationAngle, out var verticalOffset);
            var text = IndicatorsText(visualObject);
            var dxfEntities = new DxfEntities();
            Point? textStartPoint = bottomCenter;
            var first = true;
            // Width is the longest line's character count times 4.5, so a 10-character line gives
            // 45. With no indicators the text is empty, the width is 0, and one empty text entity
            // is still added.
            var width = text.Split('\n').Select(s => s.Length).Max() * 4.5;
            // In Relative mode the start point comes from the drawn lines instead of the auto
            // location. When there is no reference mark it becomes null, and the empty entity list
            // is returned.
            if (visualObject.IndicatorsLocationMode == IndicatorLocationModes.Relative)
            {
                dxfEntities.AddRangeEntity(DrawIndicatorLines(visualObject, width, layerName, out textStartPoint));
            }

            if (!textStartPoint.HasValue)
            {
                return dxfEntities;
            }

            // Lines are drawn in reverse, so the last line sits nearest the anchor and earlier
            // ones stack away from it. With verticalOffset 4, a three-line text lands at
            // cumulative offsets 4, 11.5 and 19.
            foreach (var s in text.Split('\n').ToArray().Reverse())
            {
                if (!first)
                {
                    // Each line after the first moves a further TextHeight + 2.5, measured
                    // from the previous line.
                    textStartPoint = DxfUtilities.GetRibPointByPointAndAngle(textStartPoint.Value,
                        TextHeight + 2.5, rotationAngle, RibDxfPointTypes.RightTop); 
                }
                else
                {
                    textStartPoint = DxfUtilities.GetRibPointByPointAndAngle(textStartPoint.Value,
                        verticalOffset, rotationAngle, RibDxfPointTypes.RightTop);
                    first = false;
                }

                // № and ℃ are replaced with plain N and C before export.
                var txt = s.Replace('№', 'N').Replace('℃', 'C');
                dxfEntities.AddEntity(ExportSchemaToDxfTask
                    .PrepareSimpleText(Geolocation, textStartPoint.Value, GetLevelElevation(visualObject), TextHeight,
                    rotationAngle, txt, layerName));
            }

            return dxfEntities;
        }

        /// <summary>
        /// Returns null when there is no reference mark; otherwise it returns the object's own
        /// attachment point for the given width.
        /// </summary>
        private static Point? GetStartPointForIndicatorsText(IVisualObjectWithIndicators visualObject, double textWidth)
        {
            var refMarkLocation = visualObject.IndicatorsRefMarkLocation();
            var bottomCenter = visualObject.IndicatorsLocation();
            if (refMarkLocation == null)
            {
                return null;
            }

            return visualObject.RefLineAttachmentPoint(refMarkLocation.Value, bottomCenter, textWidth);
        }

        private IEnumerable<DxfEntity> DrawIndicatorLines(IVisualObjectWithIndicators visualObject,
            double textWidth, string layerName, out Point? textStartPoint)
        {
            var lines = new List<DxfEntity>();

            var refMarkLocation = visualObject.IndicatorsRefMarkLocation();
            var bottomCenter = visualObject.IndicatorsLocation();
            var elevation = GetElevation(visualObject);

            // This is assigned before the early return, so the out parameter is always set, to
            // null, when there is no reference mark.
            textStartPoint = GetStartPointForIndicatorsText(visualObject, textWidth);

            if (refMarkLocation == null)
            {
                return lines;
            }

            // The leader runs from the attachment point to the reference mark, at GetElevation.
            textStartPoint = visualObject.RefLineAttachmentPoint(refMarkLocation.Value, bottomCenter, textWidth);
            lines.Add(ExportSchemaToDxfTask.PrepareLine(Geolocation, textStartPoint.Value, refMarkLocation.Value,
                layerName, elevation, 0));

            // The underline is centred on IndicatorsLocation and is textWidth long, and the text
            // then starts at its left end. For example, centre (100, 50) and width 45 give a line
            // from (77.5, 50) to (122.5, 50).
            textStartPoint = new Point(bottomCenter.X - textWidth / 2, bottomCenter.Y);
            refMarkLocation = new Point(bottomCenter.X + textWidth / 2, bottomCenter.Y);

            lines.Add(ExportSchemaToDxfTask.PrepareLine(Geolocation, textStartPoint.Value, refMarkLocation.Value,
                layerName, elevation, 0));

            return lines;
        }

        private static string IndicatorsText(IVisualObjectWithIndicators visualObject)
        {
            var text = new StringBuilder();
            // Only indicators with a non-empty value appear, one per line. With names and units
            // enabled, name Q, value 12 and unit m give Q=12 m.
            foreach (var ind in visualObject.DisplayedIndicators())
            {
                var val = ind.ValueStr(visualObject);
                if (!string.IsNullOrEmpty(val))
                {
                    if (text.Length > 0)
                    {
                        text.Append("\n");
                    }

                    if (IndicatorOptions.Default.IndicatorsHaveNames)
                    {
                        var nameStr = ind.ShortDisplayName;
                        if (!string.IsNullOrEmpty(nameStr))
                        {
                            text.Append(nameStr);
                            // The = follows the name for every indicator except a
                            // RibQuantityIndicator whose IsSeparatorVisible returns false.
                            if (!(ind is RibQuantityIndicator quantityIndicator) || quantityIndicator.IsSeparatorVisible())
                            {
                                text.Append("=");
                            }
                        }
                    }

                    text.Append(val);
                    if (IndicatorOptions.Default.IndicatorsHaveUnits)
                    {
                        text.Append(" ");
                        text.Append(ind.UnitOfMeasure);
                    }
                }
            }

            return text.ToString();
        }
    }
}
