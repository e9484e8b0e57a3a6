namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Раскладка Ventsim (CSV): строка - выработка (идентификатор, X, Y, Z начала и конца), затем
    /// столбцы выработки, перемычек и источников тяги, как их пишет экспорт Ventsim.
    /// </summary>
    public sealed class ImportCsvDataVentsim : ImportStringDataBase
    {
        public ImportCsvDataVentsim()
        {
            NodeXColumn = 1;
            NodeYColumn = 2;
            NodeZColumn = 3;
            NodeX2Column = 4;
            NodeY2Column = 5;
            NodeZ2Column = 6;
            SetRibColumns(7);
        }

        public int NodeX2Column { get; set; }
        public int NodeY2Column { get; set; }
        public int NodeZ2Column { get; set; }
    }
}
