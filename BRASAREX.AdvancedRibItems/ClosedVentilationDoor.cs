/*
 * Base for the closed ventilation doors. It draws a door symbol whose height follows the rib's
 * thickness, filled with a material brush that each subclass supplies, and it reports a matching
 * bounding rectangle. It also enables the bulkhead, seal and segment-alignment properties. Each
 * door subclass here answers its own Value names first and then falls back to this class, so
 * AirComponentTypeProperty resolves to the fixed AirComponentTypeId.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    internal abstract class ClosedVentilationDoor : RibItemTemplateBase
    {
        public static readonly Guid AirComponentTypeId = new Guid("9d674d9f-3284-4f03-9abd-bc48a3cdd988");


        protected ClosedVentilationDoor()
        {
            // The abstract property is read from the base constructor. This works because each
            // subclass returns a static field, and static fields are initialized before any
            // instance is built.
            MaterialBrush.Freeze();
        }
        public override double Scale => 1.512;
        public override bool GOST => true;

        protected abstract Brush MaterialBrush { get; }

        public override void OnRender(DrawingContext ctx)
        {
            // With t = 4, the thick bar runs at x = 5 from y = 12 to y = −12. The two material
            // blocks fill y −12..−2 and 2..12, leaving a gap of t between them.
            var ribThickness = RibThickness();

            var thickPen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 3.0); // толстая линия
            var thinPen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 1.0); // тонкая линия

            ctx.DrawLine(thickPen, new Point(5, ribThickness / 2 + 10), new Point(5, -ribThickness / 2 - 10));

            ctx.DrawRectangle(MaterialBrush, null, new Rect(-5, -ribThickness / 2 - 10, 8.5, 10));
            ctx.DrawRectangle(MaterialBrush, null, new Rect(-5, ribThickness / 2, 8.5, 10));

            // Thin lines trace the outer edges at y = ±(t/2 + 9.5), half a unit inside each block,
            // and the left sides at x = −5.
            ctx.DrawLine(thinPen, new Point(-5.5, ribThickness / 2 + 9.5), new Point(5, ribThickness / 2 + 9.5));
            ctx.DrawLine(thinPen, new Point(-5.5, -ribThickness / 2 - 9.5), new Point(5, -ribThickness / 2 - 9.5));


            ctx.DrawLine(thinPen, new Point(-5, ribThickness / 2 + 9.5), new Point(-5, ribThickness / 2));
            ctx.DrawLine(thinPen, new Point(-5, -ribThickness / 2 - 9.5), new Point(-5, -ribThickness / 2));
        }

        public override Rect Perimeter()
        {
            var rib = RibItem?.Rib;
            if (rib is null)
                return base.Perimeter();

            // This reduces to Thickness / (Scale · RibItem.Scale). For example, Thickness 6 with
            // RibItem.Scale 1 gives 6 / 1.512 ≈ 3.97, so the rectangle is 15 wide and about 23.97
            // tall, centred on the origin.
            var ribThickness = rib.Thickness * 2.0 / Scale / (2.0 * RibItem.Scale);
            return new Rect(-7.5, -ribThickness / 2 - 10, 15, ribThickness + 20);
        }

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.SealsId);
        public override Guid? CreationModeId => BulkheadDisplayModeId;

        public override bool HasPropertyEnabled(string propertyName)
        {
            // A disabled door enables no property at all, even the three forced below.
            if (IsDisabled)
                return false;

            if (propertyName == IsAlignedAlongSegmentProperty)
                return true;

            if (propertyName == IsBulkheadProperty)
                return true;

            if (propertyName == IsSealProperty)
                return true;

            return base.HasPropertyEnabled(propertyName);
        }

        public override object Value(string propertyName)
        {
            if (propertyName == AirComponentTypeProperty)
                return AirComponentTypeId;

            return base.Value(propertyName);
        }
    }
}
