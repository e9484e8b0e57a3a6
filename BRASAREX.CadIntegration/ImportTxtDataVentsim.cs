namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Импорт TXT файла Ventsim: столбцы находятся по заголовкам, читаются строки выбранной стадии.
    /// </summary>
    public sealed class ImportTxtDataVentsim : ImportStringDataBase
    {
        public int Stage { get; set; } = 1;
    }
}
