/*
 * Abstract base for rib border pre-render templates; subclasses supply the drawing order and draw
 * a rib.
 */
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public abstract class RibBorderPreRenderTemplateBase : IRibBorderPreRenderTemplate
    {
        public abstract double OrderIndex { get; }

        public abstract void Render(IRib rib, DrawingContext ctx);
    }
}
