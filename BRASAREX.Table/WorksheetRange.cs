namespace BRASAREX.Table
{
    /// <summary>
    /// Диапазон ячеек рабочего листа; номера строк и столбцов начинаются с 1, границы включены.
    /// </summary>
    internal class WorksheetRange
    {
        public int StartRow { get; set; }

        public int EndRow { get; set; }

        public int StartColumn { get; set; }

        public int EndColumn { get; set; }
    }
}
