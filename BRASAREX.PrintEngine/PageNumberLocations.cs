namespace BRASAREX.PrintEngine
{
    /// <summary>
    /// Место номера страницы на листе.
    /// </summary>
    public enum PageNumberLocations
    {
        BottomRight = 0,
        BottomCenter = 1,
        BottomLeft = 2,
        TopRight = 3,
        TopCenter = 4,
        TopLeft = 5
    }
}
