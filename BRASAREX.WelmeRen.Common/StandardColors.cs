/*
 * Holds the fixed, fully opaque designer palette as red, green and blue bytes; RotationPoint draws
 * with DesignerGray and DesignerBlue. Color is a struct, so readers get copies and the shared
 * values cannot be changed.
 */
namespace BRASAREX.WelmeRen.Common {
    using System.Windows.Media;

    public static class StandardColors
    {
        public static readonly Color DesignerRed = Color.FromArgb(0xFF, 210, 70, 40);
        public static readonly Color DesignerBlue = Color.FromArgb(0xFF, 75, 125, 175);
        public static readonly Color DesignerBlack = Color.FromArgb(0xFF, 100, 100, 100);
        public static readonly Color DesignerYellow = Color.FromArgb(0xFF, 240, 200, 125);
        public static readonly Color DesignerAzure = Color.FromArgb(0xFF, 195, 215, 230);
        public static readonly Color DesignerGray = Color.FromArgb(0xFF, 180, 180, 180);
    }
}
