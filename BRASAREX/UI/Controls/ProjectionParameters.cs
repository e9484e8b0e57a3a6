/*
 * Carries the angles, distortions and projection kind that ProjectionSettings builds from its view
 * model and passes to ProjectionCube.CalculatePoints.
 */
namespace BRASAREX.UI.Controls
{
    public sealed class ProjectionParameters
    {
        public double OZDistortion { get; set; }
        public double OYDistortion { get; set; }
        public double GroundRotationAngle { get; set; }
        public double XOYAngle { get; set; }
        public double OverheadAngle { get; set; }
        public bool IsObliqueProjection { get; set; }
    }
}
