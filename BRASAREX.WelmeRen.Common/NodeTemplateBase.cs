using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Base of the templates of surface objects (nodes): what a template must give, and defaults
    /// for the rest (no display mode, no own add algorithm, solid black reference lines drawn
    /// from the centre, no legend tiles, no inner selection, fixed size).
    /// </summary>
    public abstract class NodeTemplateBase : INodeTemplate
    {
        protected IRenderCacheService RenderCache => IoC.RenderCache;

        public virtual INode ParentNode { get; set; }

        public abstract int Code { get; }

        public abstract string DisplayName { get; }

        public abstract string Description { get; }

        public virtual Guid? DisplayModeId => null;

        public virtual IAddNodeAlgorithm AddNodeAlgorithm => null;

        public virtual Point? RotationPoint => null;

        public abstract ImageSource Icon { get; }

        public abstract Rect Perimeter();

        public virtual bool RefLinesAreDrawnFromCenter => true;

        public virtual DashStyle RefLinesDashStyle => DashStyles.Solid;

        public virtual Color RefLinesColor => Colors.Black;

        public virtual bool IsVisible => true;

        public virtual bool SetInnerSelection(Point location) => false;

        public virtual void ClearInnerSelection()
        {
        }

        public abstract void OnRender(DrawingContext drawingContext);

        public virtual int LegendTileCount => 0;

        public virtual string LegendTileText(int legendTileIndex) => string.Empty;

        public virtual void OnRenderLegendTile(DrawingContext drawingContext, int legendTileIndex)
        {
        }

        public abstract INodeTemplate Copy();

        public virtual bool IsUIVisible => true;

        public abstract double OrderIndex { get; }

        public virtual string NodeInfo() => DisplayName;

        /// <summary>
        /// Null: the object has no text to be found by.
        /// </summary>
        public virtual string SearchableText() => null;

        public virtual bool Enlarge() => false;

        public virtual bool Reduce() => false;

        public virtual IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield break;
        }

        public virtual SceneVisualInfo[] VisualDescription() => new SceneVisualInfo[] { };

        public virtual void SetDefaultProperties()
        {
        }

        public virtual double? ZOrderIndex => null;
    }
}
