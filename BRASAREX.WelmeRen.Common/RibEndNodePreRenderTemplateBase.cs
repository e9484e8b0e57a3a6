/*
 * Abstract base for rib end-node pre-render templates. Subclasses give the order, the perimeter
 * size, an applicability test and the drawing; the render cache and scene are fetched from IoC
 * once and then kept.
 */
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public abstract class RibEndNodePreRenderTemplateBase : IRibEndNodePreRenderTemplate
    {
        IRenderCacheService _renderCache;

        IScene _scene;

        protected IRenderCacheService RenderCache => _renderCache ?? (_renderCache = IoC.RenderCache);

        protected IScene Scene => _scene ?? (_scene = IoC.Scene);

        public abstract double OrderIndex { get; }

        public abstract Size Perimeter();

        public abstract bool IsApplied(IRibEndNode endNode);

        public abstract void Render(IRibEndNode ribEndNode, DrawingContext ctx);
    }
}
