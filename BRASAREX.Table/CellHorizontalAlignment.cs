namespace BRASAREX.Table
{
    /// <summary>
    /// Выравнивание текста ячейки по горизонтали.
    /// </summary>
    internal enum CellHorizontalAlignment
    {
        Left,
        Center,
        Right
    }
}
