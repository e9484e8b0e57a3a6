/*
 * Represents a rib's border as a separate scene object that owns no geometry of its own.
 * Rendering, hit testing, visibility and layer lookups all go to the parent rib passed to the
 * constructor.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Core
{
    public class RibBorder : VisualObject, IRibBorder
    {
        public RibBorder(Rib parent)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");

            ParentRib = parent;
        }

        public IRib ParentRib { get; private set; }

        public ILayerLevel Level => ParentRib.LayerLevel;

        #region IVisualObject Members

        /// <summary>
        /// Draws only while visible; the parent rib draws the border itself, and only then does the
        /// base rendering run.
        /// </summary>
        public override void Render(DrawingContext ctx)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");

            if (!IsVisible)
                return;

            if (ParentRib != null) ParentRib.RenderBorder(ctx);
            base.Render(ctx);
        }

        /// <summary>
        /// Hit testing uses the rib's own shape, so a rectangle catches the border exactly when it
        /// would catch the rib.
        /// </summary>
        public override bool IsInside(Rect rect, bool isFullyInside = false)
        {
            return ((IVisualObject)ParentRib).IsInside(rect, isFullyInside);
        }

        public ILayerLevel LayerLevel
        {
            get { return ParentRib?.LayerLevel; }
        }

        /// <summary>
        /// Needs both the base flag and a visible parent rib, so hiding the rib hides its border
        /// too.
        /// </summary>
        public override bool IsVisible
        {
            get
            {
                if (!base.IsVisible)
                    return false;

                return ParentRib != null && ParentRib.IsVisible;
            }
        }

        public ILayer Layer
        {
            get { return this.LayerLevel?.Layer; }
        }

        /// <summary>
        /// Индекс, определяющий порядок вывода объектов на сцене
        /// </summary>
        public override double ZOrderIndex
        {
            // Fixed at 0, while RibEndNode reports 2.
            get
            {
                return 0;
            }
        }

        #endregion
    }
}
