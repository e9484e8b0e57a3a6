/*
 * Selects objects similar to a given visual object when applicable, with a display name and
 * priority.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface ISimilarObjectsSelector
    {
        string DisplayName { get; }
        double Priority { get; }
        bool IsApplicable(IVisualObject visualObject);
        void SelectSimilarObjects(IVisualObject visualObject);
    }
}
