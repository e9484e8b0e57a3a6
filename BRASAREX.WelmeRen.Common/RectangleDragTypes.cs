namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Drag handle on a rectangle; All moves the whole rectangle.
    /// </summary>
    public enum RectangleDragTypes
    {
        None,

        N, // North-wise drag
        S, // South-wise drag
        E, // East-wise drag
        W, // West-wise drag

        NW, // North-west
        NE, // North-east
        SW, // South-west
        SE, // South-east

        /// <summary>
        /// Moves the whole rectangle without resizing it.
        /// </summary>
        All,
    }
}
