/*
 * Abstract base for rib end-node highlighters. Subclasses give a priority and draw; the render
 * cache and scene are fetched from IoC when first used and then kept.
 */
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public abstract class RibEndNodeHighlighterTemplateBase : IRibEndNodeHighlighterTemplate
    {
        IRenderCacheService _renderCache;

        IScene _scene;

        protected IRenderCacheService RenderCache => _renderCache ?? (_renderCache = IoC.RenderCache);

        protected IScene Scene => _scene ?? (_scene = IoC.Scene);

        public abstract double PriorityIndex { get; }

        public abstract void Render(IRibEndNode ribEndNode, DrawingContext ctx);
    }
}
