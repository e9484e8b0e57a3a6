/*
 * Holds one point's plan X and Y and its elevation as plain settable values.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.Dxf;
using BRASAREX.WelmeRen.Common;
using static BRASAREX.CadIntegration.ExportSchemaToDxfTask;

namespace BRASAREX.CadIntegration
{
    public class DxfSimplePoint
    {
        public double Elevation { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
    }
}
