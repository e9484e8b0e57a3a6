namespace BRASAREX.PrintEngine
{
    /// <summary>
    /// Вид номера страницы на печати.
    /// </summary>
    public enum PageNumberFormats
    {
        /// <summary>"3"</summary>
        Number = 0,
        /// <summary>"3/12"</summary>
        NumberOfCount = 1,
        /// <summary>"Лист 3", "Page 3"</summary>
        PageNumber = 2,
        /// <summary>"Лист 3 из 12", "Page 3 of 12"</summary>
        PageNumberOfCount = 3
    }
}
