/*
 * Front walks the text one character at a time and looks up the lowercase form in the Cyrillic
 * string. If found, it appends the Latin string at the same index; any other character passes
 * through unchanged.
 */
using System.Text;

namespace BRASAREX.CadIntegration.Utilities
{
    /// <summary>
    /// Кириллица латиницей (только буквы ASCII), для имён слоёв DXF.
    /// </summary>
    public static class Transliteration
    {
        private const string Cyrillic = "абвгдеёжзийклмнопрстуфхцчшщъыьэюя";

        /// <summary>
        /// This array must stay index-aligned with Cyrillic: 33 entries for 33 letters. The two
        /// empty entries drop those letters from the output.
        /// </summary>
        private static readonly string[] Latin =
        {
            "a", "b", "v", "g", "d", "e", "yo", "zh", "z", "i", "y", "k", "l", "m", "n", "o", "p", "r", "s", "t", "u", "f",
            "kh", "ts", "ch", "sh", "shch", "", "y", "", "e", "yu", "ya"
        };

        public static string Front(string text)
        {
            var result = new StringBuilder();
            // Null input yields an empty string.
            foreach (var c in text ?? string.Empty)
            {
                var index = Cyrillic.IndexOf(char.ToLowerInvariant(c));
                if (index < 0)
                {
                    result.Append(c);
                    continue;
                }

                var latin = Latin[index];
                // For an uppercase letter only the first Latin letter is capitalised, so 'Щ' gives
                // "Shch". The length check keeps empty mappings empty and avoids reading latin[0]
                // on an empty string.
                result.Append(char.IsUpper(c) && latin.Length > 0 ? char.ToUpperInvariant(latin[0]) + latin.Substring(1) : latin);
            }

            return result.ToString();
        }
    }
}
