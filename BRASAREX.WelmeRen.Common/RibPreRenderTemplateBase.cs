/*
 * Abstract base for rib pre-render templates. Subclasses give the order and draw; the render cache
 * and scene come from IoC on first use.
 */
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public abstract class RibPreRenderTemplateBase : IRibPreRenderTemplate
    {
        IRenderCacheService _renderCache;

        IScene _scene;

        protected IRenderCacheService RenderCache => _renderCache ?? (_renderCache = IoC.RenderCache);

        protected IScene Scene => _scene ?? (_scene = IoC.Scene);

        public abstract double OrderIndex { get; }

        public abstract void Render(IRib rib, DrawingContext ctx);
    }
}
