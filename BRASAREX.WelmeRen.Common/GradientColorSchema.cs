/*
 * Four gradient colour schemes: many, one, two colours, or custom.
 */
namespace BRASAREX.WelmeRen.Common
{
    public enum GradientColorSchema
    {
        ManyColors,
        OneColor,
        TwoColors,
        Custom
    }
}
