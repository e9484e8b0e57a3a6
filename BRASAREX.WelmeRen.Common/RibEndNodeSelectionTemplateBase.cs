/*
 * Abstract base for drawing the selection of a rib end node. Subclasses give a priority and draw;
 * the render cache and scene come from IoC on first use.
 */
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public abstract class RibEndNodeSelectionTemplateBase : IRibEndNodeSelectionTemplate
    {
        IRenderCacheService _renderCache;

        IScene _scene;

        protected IRenderCacheService RenderCache => _renderCache ?? (_renderCache = IoC.RenderCache);

        protected IScene Scene => _scene ?? (_scene = IoC.Scene);

        public abstract double PriorityIndex { get; }

        public abstract void Render(IRibEndNode ribEndNode, DrawingContext ctx);
    }
}
