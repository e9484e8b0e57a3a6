/*
 * Holds the current algorithm, allows replacing it or resetting to the default, and exposes
 * auto-start and auto-cancel flags.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface IAlgorithmManager
    {
        IAlgorithm Current { get; set; }

        void ReplaceCurrentAlgorithm(IAlgorithm tempAlgorithm);

        void SetDefaultAlgorithm();

        bool DoAutoStartCurrentAlgorithm { get; }

        bool DoAutoCancelCurrentAlgorithm { get; }
    }
}
