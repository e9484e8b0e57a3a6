/*
 * Abstract base for node pre-render templates. Subclasses supply the order, the applicability test
 * and the drawing; the render cache and scene come from IoC on first use and are kept.
 */
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public abstract class NodePreRenderTemplateBase : INodePreRenderTemplate
    {
        IRenderCacheService _renderCache;

        IScene _scene;

        protected IRenderCacheService RenderCache => _renderCache ?? (_renderCache = IoC.RenderCache);

        protected IScene Scene => _scene ?? (_scene = IoC.Scene);

        public abstract double OrderIndex { get; }

        public abstract bool IsApplicable(INode node);

        public abstract void Render(INode node, DrawingContext ctx);
    }
}
