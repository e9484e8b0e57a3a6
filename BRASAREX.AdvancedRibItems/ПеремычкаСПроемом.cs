/*
 * Abstract base for the ПеремычкаСПроемом templates: it draws two small filled squares, one just
 * outside each edge of the rib, leaving the rib open between them. Rendering, bounds, category,
 * creation mode and enabled properties are shared here. Subclasses supply MaterialBrush plus their
 * identifying details.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    internal abstract class ПеремычкаСПроемом : RibItemTemplateBase
    {
        /// <summary>
        /// Reads the abstract MaterialBrush from the constructor, so a subclass must have its brush
        /// ready before its own constructor runs. The subclasses here return static fields, which
        /// are already initialized. Freeze does nothing on an already frozen brush such as
        /// Brushes.White.
        /// </summary>
        protected ПеремычкаСПроемом()
        {
            MaterialBrush.Freeze();
        }

        protected abstract Brush MaterialBrush { get; }

        public override double Scale
        {
            get
            {
                return 1.512;
            }
        }

        public override void OnRender(DrawingContext ctx)
        {
            double h = RibThickness();
            Pen pen = RenderCache.Pen(
                RenderCache.SolidColorBrush(
                    System.Windows.Media.Colors.Black,
                    1),
                1.5);

            // 5×5 squares centred on x = 0: one ends at the upper rib edge (-h/2) and the other
            // starts at the lower edge (h/2). Fills are drawn first and outlines afterwards, so
            // the outlines sit on top.
            ctx.DrawRectangle(
                MaterialBrush,
                null,
                new System.Windows.Rect(-2.5, -h / 2 - 5, 5, 5));

            ctx.DrawRectangle(
                MaterialBrush,
                null,
                new System.Windows.Rect(-2.5, h / 2, 5, 5));

            ctx.DrawRectangle(null, pen,
                new System.Windows.Rect(-2.5, -h / 2 - 5, 5, 5));
            ctx.DrawRectangle(null, pen,
                new System.Windows.Rect(-2.5, h / 2, 5, 5));
        }

        public override System.Windows.Rect Perimeter()
        {
            if (RibItem == null || RibItem.Rib == null)
                return base.Perimeter();

            double h =
                RibItem.Rib.Thickness * 2 / Scale / (2 * RibItem.Scale);

            // Covers both squares and the gap between them: x -2.5..2.5, height h + 10. For
            // example, h ≈ 19.84 gives y from ≈ -14.92 to ≈ 14.92.
            return new System.Windows.Rect(-2.5, -h / 2 - 5, 5, h + 10);
        }

        public override string CategoryName
        {
            get
            {
                return IoC.Language.Text(CommonUITextModule.RegulatorsId);
            }
        }

        public override Guid? CreationModeId
        {
            get
            {
                return BulkheadDisplayModeId;
            }
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == IsAlignedAlongSegmentProperty)
                return true;

            if (propertyName == IsBulkheadProperty)
                return true;

            if (propertyName == IsNotPassableProperty)
                return true;

            return base.HasPropertyEnabled(propertyName);
        }
    }
}
