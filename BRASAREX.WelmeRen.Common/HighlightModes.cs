/*
 * Change highlight states: none, deleted, changed or added; None is 0.
 */
namespace BRASAREX.WelmeRen.Common
{
    public enum HighlightModes
    {
        None,

        Deleted,

        Changed,

        Added
    }
}
