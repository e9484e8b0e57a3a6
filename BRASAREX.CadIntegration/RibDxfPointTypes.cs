/*
 * Names eighteen rib reference points for DXF: corners, side centers, and cross, arc and
 * circle-cross points per corner.
 */
namespace BRASAREX.CadIntegration
{
    public enum RibDxfPointTypes
    {
        /// <summary>
        /// Values are implicit from zero, so LeftTop is the default.
        /// </summary>
        LeftTop,
        RightTop,
        RightBottom,
        LeftBottom,
        LeftCenter,
        RightCenter,
        LeftTopCrossPoint,
        LeftBottomCrossPoint,
        RightTopCrossPoint,
        RightBottomCrossPoint,
        LeftTopArcPoint,
        LeftBottomArcPoint,
        RightTopArcPoint,
        RightBottomArcPoint,
        LeftTopCircleCrossPoint,
        RightTopCircleCrossPoint,
        LeftBottomCircleCrossPoint,
        RightBottomCircleCrossPoint
    }
}
