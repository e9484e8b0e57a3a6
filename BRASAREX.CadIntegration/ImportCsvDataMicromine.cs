namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Раскладка Micromine: строка - точка полилинии (X, Y, Z, соединение), затем столбцы выработки,
    /// перемычек и источников тяги, как их пишет экспорт Micromine.
    /// </summary>
    public sealed class ImportCsvDataMicromine : ImportStringDataBase
    {
        public ImportCsvDataMicromine()
        {
            NodeXColumn = 0;
            NodeYColumn = 1;
            NodeZColumn = 2;
            JoinColumn = 3;
            SetRibColumns(4);
        }

        public int JoinColumn { get; set; }
    }
}
