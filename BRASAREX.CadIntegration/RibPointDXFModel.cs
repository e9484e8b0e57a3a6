using System.Windows;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Точка контура выработки для DXF: плановые координаты, отметка и место точки на контуре.
    /// </summary>
    public class RibPointDXFModel
    {
        public Point Coordinates { get; set; }
        public double Elevation { get; set; }
        public RibDxfPointTypes PointType { get; set; }
    }
}
