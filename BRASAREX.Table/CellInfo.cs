namespace BRASAREX.Table
{
    /// <summary>
    /// Описание ячейки вместе с её положением в таблице.
    /// </summary>
    internal class CellInfo
    {
        public int Row { get; set; }

        public int Column { get; set; }

        public CellProperties Properties { get; set; }
    }
}
