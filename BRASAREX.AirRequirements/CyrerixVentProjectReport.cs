using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Базовый класс для отчетов по проекту проветривания
    /// </summary>
    internal abstract class CyrerixVentProjectReport : IMineSectionReport
    {
        public string FileFilter => !IoC.LanguageIsEnglish ? "Файлы Excel|*.xlsx" : "Excel files|*.xlsx";

        /// <summary>
        /// Offered only while the active air service uses the Cyrerix method and a section is
        /// selected; a null section is never applicable.
        /// </summary>
        public bool IsApplicable(MineSection section) => AirService.Default.MethodId == CyrerixMethod.IdValue && section != null;

        public bool UseWaitingForm => true;

        public bool CanBeConfigured => false;

        public abstract string DisplayName { get; }

        public abstract double OrderIndex { get; }

        public void Configure()
        {
        }

        public object ShowSubWindow() => null;

        /// <summary>
        /// Returns false when no report was produced, so callers must check the result rather than
        /// assume a file exists.
        /// </summary>
        public abstract bool Generate(string fileName, MineSection section);
    }
}
