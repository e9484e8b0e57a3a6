/*
 * A report written to a file for a mine section, with a file filter, waiting-form flag, sub-window
 * and optional configuration.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface IMineSectionReport
    {
        string DisplayName { get; }

        double OrderIndex { get; }

        string FileFilter { get; }

        bool IsApplicable(MineSection section);

        bool UseWaitingForm { get; }

        bool Generate(string fileName, MineSection section = null);

        object ShowSubWindow();

        bool CanBeConfigured { get; }

        void Configure();
    }
}
