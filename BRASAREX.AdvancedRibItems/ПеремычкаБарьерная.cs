/*
 * Rib item template drawn as a vertical bar to the right of the rib, with short horizontal ticks
 * near both ends. It is a bulkhead that marks the rib as not passable, has a fixed durability, and
 * sits in the regulators category under the bulkhead creation mode. Perimeter bounds the drawing
 * from the rib's thickness and falls back to the base bounds when no rib is attached.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using System.Windows;

namespace BRASAREX.AdvancedRibItems
{
    internal class ПеремычкаБарьерная : RibItemTemplateBase
    {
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

            // Bar at x = 5 running from 10 units beyond one rib edge to 10 beyond the other. For
            // example, h = 20 gives y = 20 down to y = -20.
            ctx.DrawLine(pen,
                new System.Windows.Point(5, h / 2 + 10),
                new System.Windows.Point(5, -h / 2 - 10));
            // Ticks sit at ±(h/2 + 9.25) and run x = -5 to 5. The 0.75 inset is half the 1.5 pen
            // width, so each tick's outer stroke edge lines up with the bar's tip.
            ctx.DrawLine(pen,
                new System.Windows.Point(-5, h / 2 + 9.25),
                new System.Windows.Point(5, h / 2 + 9.25));
            ctx.DrawLine(pen,
                new System.Windows.Point(-5, -h / 2 - 9.25),
                new System.Windows.Point(5, -h / 2 - 9.25));
        }

        public override System.Windows.Rect Perimeter()
        {
            if (RibItem == null || RibItem.Rib == null)
                return base.Perimeter();

            // Reduces to Thickness / (Scale * RibItem.Scale). For example, thickness 30 with item
            // scale 1 gives h ≈ 19.84, and the rectangle spans x -7.5..7.5 and y from ≈ -19.92
            // with height ≈ 39.84.
            double h =
                RibItem.Rib.Thickness * 2 / Scale / (2 * RibItem.Scale);

            return new Rect(-7.5, -h / 2 - 10, 15, h + 20);
        }

        public override int Code
        {
            get
            {
                return 113;
            }
        }

        public override IRibItemTemplate Copy()
        {
            return new ПеремычкаБарьерная();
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

        public override string OriginalDisplayName
        {
            get
            {
                return "Перемычка барьерная";
            }
        }


        public override ImageSource IconSource
        {
            get
            {
                return UIHelpers.CreateImageSource(
                    "pack://application:,,,/BRASAREX;"
                        + "component/Images/barrier.png",
                    UriKind.RelativeOrAbsolute);
            }
        }

        /// <summary>
        /// Enables alignment, bulkhead and not-passable. Unlike ВентиляционныйПарус, the seal
        /// property is left to the base.
        /// </summary>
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

        public override object Value(string propertyName)
        {
            // Fixed durability for this item. Every other property comes from the base.
            if (propertyName == DurabilityProperty)
                return 10000;
            return base.Value(propertyName);
        }
    }
}
