/*
 * Supplies an airflow data export template: a display name chosen by the interface language, a
 * fixed OrderIndex of 5, and a combined set of RibExportParams naming the parameters to export.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class RibsObjectsParametersExportTemplate : IAirflowDataExportTemplate
    {
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Parameters of objects on the workings" : "Параметры объектов на выработках"; }
        }

        public double OrderIndex
        {
            get { return 5; }
        }

        public RibExportParams ExportedParameters
        {
            get
            {
                // Joined with bitwise OR into one RibExportParams value: name, length,
                // cross-section, item resistance and pressure drop, plus station flow, speed,
                // area, humidity and four gas concentrations.
                return RibExportParams.Name |
                       RibExportParams.Length |
                       RibExportParams.CrossSectionArea |
                       RibExportParams.RibItemsResistance |
                       RibExportParams.RibItemsDeltaP |
                       RibExportParams.FlowRateStation |
                       RibExportParams.SpeedStation |
                       RibExportParams.SectionalAreaStation |
                       RibExportParams.AirHumidityStation |
                       RibExportParams.ConcentrationCh4Station |
                       RibExportParams.ConcentrationCoStation |
                       RibExportParams.ConcentrationCo2Station |
                       RibExportParams.ConcentrationH2sStation;
            }
        }
    }
}
