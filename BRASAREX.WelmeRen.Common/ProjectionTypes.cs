namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Projection kinds; IViewFrame.ProjectionType stores them as an int.
    /// </summary>
    public enum ProjectionTypes
    {
        Parallel,
        Oblique,
        /// <summary>
        /// A view frame saved without a projection.
        /// </summary>
        None,
    }
}
