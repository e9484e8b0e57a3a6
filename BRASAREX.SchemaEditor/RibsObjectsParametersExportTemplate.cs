namespace BRASAREX.SchemaEditor
{
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// ???????? ????????? ???????? ?? ??????????? ?? ????????? ???????????? ?? ????? ??????? ??? ???? ???????, ?????? ?????????? ????? ???????? ???????? ??? Excel-?????.
    /// </summary>
    internal class RibsObjectsParametersExportTemplate :
        IDataExportTemplate
    {
        /// <inheritdoc />
        public string DisplayName => IoC.LanguageIsEnglish ? "Parameters of objects on the workings" : "Параметры объектов на выработках";

        /// <inheritdoc />
        public double OrderIndex => 5;

        /// <inheritdoc />
        public RibExportParams ExportedParameters =>
            RibExportParams.ConcentrationCo2Station
            | RibExportParams.RibItemsResistance
            | RibExportParams.RibItemsDeltaP
            | RibExportParams.ConcentrationCh4Station
            | RibExportParams.ConcentrationCoStation
            | RibExportParams.FlowRateStation
            | RibExportParams.SpeedStation
            | RibExportParams.SectionalAreaStation
            | RibExportParams.AirHumidityStation
            | RibExportParams.ConcentrationH2sStation
            | RibExportParams.ConcentrationNoxStation
            | RibExportParams.ConcentrationO2Station
            | RibExportParams.ConcentrationSo2Station
            | RibExportParams.StationNumber;
    }
}
