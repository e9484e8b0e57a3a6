namespace BRASAREX.VentSurvey
{
    /// <summary>
    /// Declares the two inaccuracy kinds, relative and absolute.
    /// </summary>
    public enum InaccuracyTypes
    {
        Relative,
        Absolute
    }
}
