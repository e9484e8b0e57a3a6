namespace BRASAREX.UI.Controls
{
    /// <summary>
    /// Projection used by the 3D view: parallel or oblique.
    /// </summary>
    public enum ProjectionTypes
    {
        Parallel,
        Oblique
    }
}
