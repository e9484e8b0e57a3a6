/*
 * Names the row layouts offered for CSV/TXT files. Each subclass only supplies a Name, and
 * ToString returns it, so lists and combo boxes show that text directly. Only the default layout's
 * name depends on the UI language.
 */
namespace BRASAREX.CadIntegration.UI.StringConversionBase
{
    /// <summary>
    /// Раскладка строк CSV/TXT файла (выбирается в формах импорта и экспорта).
    /// </summary>
    public abstract class StringConversionMode
    {
        public abstract string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }

    public sealed class DefaultStringConversionMode : StringConversionMode
    {
        /// <summary>
        /// The name is evaluated on each access, so it follows the language in effect at that
        /// moment.
        /// </summary>
        public override string Name => WelmeRen.Common.IoC.LanguageIsEnglish ? "Default" : "По умолчанию";
    }

    public sealed class MicromineStringConversionMode : StringConversionMode
    {
        public override string Name => "Micromine";
    }

    public sealed class VentsimStringConversionMode : StringConversionMode
    {
        public override string Name => "Ventsim";
    }

    public sealed class GGISStringConversionMode : StringConversionMode
    {
        public override string Name => "GGIS";
    }
}
