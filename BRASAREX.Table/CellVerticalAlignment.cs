namespace BRASAREX.Table
{
    /// <summary>
    /// Выравнивание текста ячейки по вертикали.
    /// </summary>
    internal enum CellVerticalAlignment
    {
        Top,
        Center,
        Bottom
    }
}
