/*
 * Defines the shared behaviour of adjustable-window ventilation doors. Subclasses supply only a
 * material brush, ordering, code, bilingual name, icon and durability value. The constructor
 * freezes the subclass brush. OnRender draws a fixed symbol around the rib's thickness. Perimeter
 * derives a matching bounding box from the rib and item scale. HasPropertyEnabled switches on the
 * door-specific properties unless the item is disabled.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
    abstract class AdjustableWindowVentilationDoor : RibItemTemplateBase
    {
        protected AdjustableWindowVentilationDoor()
        {
            // MaterialBrush is abstract and is called here, from the base constructor, so an
            // override must not depend on subclass instance fields. The subclasses return a static
            // field, which is initialized before any instance constructor runs.
            MaterialBrush.Freeze();
        }

        public override double Scale
        {
            get { return 1.512; }
        }

        protected abstract Brush MaterialBrush { get; }

        public override bool GOST
        {
            get { return true; }
        }

        public override void OnRender(DrawingContext ctx)
        {
            double windowThickness = RibThickness();
            Pen thickPen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 3); //-V3093
            Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black)); //-V3093

            // The thick stroke at x = 5 runs 10 units past the rib thickness on each side. The
            // filled rectangles below are 8.5 wide from x = -5 and 10 tall, one just outside each
            // face of the rib.
            ctx.DrawLine(thickPen, new Point(5, windowThickness / 2 + 10), new Point(5, -windowThickness / 2 - 10));
            ctx.DrawLine(thickPen, new Point(-5, 0), new Point(10, 0));
            ctx.DrawRectangle(MaterialBrush, null, new Rect(-5, -windowThickness / 2 - 10, 8.5, 10));
            ctx.DrawRectangle(MaterialBrush, null, new Rect(-5, windowThickness / 2, 8.5, 10));
            // These thin lines outline each rectangle's outer and left edges. Starting at x = -5.5
            // lets the horizontal edge reach the outer side of the one-unit vertical stroke at x =
            // -5.
            ctx.DrawLine(pen, new Point(-5.5, windowThickness / 2 + 9.5), new Point(5, windowThickness / 2 + 9.5));
            ctx.DrawLine(pen, new Point(-5.5, -windowThickness / 2 - 9.5), new Point(5, -windowThickness / 2 - 9.5));
            ctx.DrawLine(pen, new Point(-5, windowThickness / 2 + 9.5), new Point(-5, windowThickness / 2));
            ctx.DrawLine(pen, new Point(-5, -windowThickness / 2 - 9.5), new Point(-5, -windowThickness / 2));
        }

        public override Rect Perimeter()
        {
            // Without a rib there is no thickness to size from, so the base perimeter is used.
            if (RibItem == null || RibItem.Rib == null)
                return base.Perimeter();

            // This reduces to Thickness / (1.512 * RibItem.Scale). For example, Thickness 3.024 at
            // item scale 1 gives 2, so the box is Rect(-7.5, -11, 15, 22).
            double awindowThickness = RibItem.Rib.Thickness * 2.0 / Scale / (2.0 * RibItem.Scale);
            return new Rect(-7.5, -awindowThickness / 2 - 10, 15, awindowThickness + 20);
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.RegulatorsId); }
        }

        public override Guid? CreationModeId
        {
            // Перемычки рисуются на специальном слое
            get { return BulkheadDisplayModeId; }
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            // A disabled item reports every property as disabled, including the four enabled
            // below.
            if (IsDisabled)
                return false;

            if (propertyName == IsAlignedAlongSegmentProperty)
            {
                return true;
            }
            if (propertyName == IsBulkheadProperty)
            {
                return true;
            }
            if (propertyName == IsNotPassableProperty)
            {
                return true;
            }
            if (propertyName == IsAdjustableDoorProperty)
            {
                return true;
            }
            return base.HasPropertyEnabled(propertyName);
        }
    }
}
