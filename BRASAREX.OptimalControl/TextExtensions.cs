// ReSharper disable CheckNamespace
namespace BRASAREX.OptimalControl
{
    /// <summary>
    /// Choosing a text module's Russian or English string.
    /// </summary>
    internal static class TextExtensions
    {
        /// <summary>
        /// The English text when isEnglish, else the Russian one.
        /// </summary>
        public static string English(this string russian, string english, bool isEnglish) => isEnglish ? english : russian;
    }
}
