namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Colour schemes of the gradient templates, numbered as GradientControl.ColorSchema.
    /// </summary>
    public enum ColorSchemaEnum
    {
        RedBlue = 0,
        WhiteToRed = 1,
        RedWhiteBlue = 2
    }
}
