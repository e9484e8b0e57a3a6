/*
 * Draws four diagonal strokes that start at the corners of a square as wide as the rib and run
 * outward. The bounding rectangle is computed from the rib's thickness, so it grows with the rib.
 * The template can be aligned along a segment and is general-purpose.
 */
using System;
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems {
    class КроссингТипаПерекрестныйМост : RibItemTemplateBase {
        public override double OrderIndex { get { return 2020; } }

        public override double Scale { get { return 1.512 /* == 3.024/2 */; } }

        public override void OnRender(DrawingContext ctx) {
            var ribThickness = RibThickness();
            // 10·√2 ≈ 14.14 on each axis, so every diagonal stroke is 20 units long.
            double length = 10.0 * Math.Sqrt(2);

            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black, 1), 2.0, PenLineCap.Round, PenLineCap.Round);

            // The strokes start at the corners (±t/2, ±t/2) and each one moves outward in both x
            // and y. Together they form an X that is cut open where the rib passes through.
            ctx.DrawLine(pen, new Point(ribThickness / 2, ribThickness / 2), new Point(ribThickness / 2 + length, ribThickness / 2 + length));
            ctx.DrawLine(pen, new Point(-ribThickness / 2, -ribThickness / 2), new Point(-ribThickness / 2 - length, -ribThickness / 2 - length));

            ctx.DrawLine(pen, new Point(-ribThickness / 2, ribThickness / 2), new Point(-ribThickness / 2 - length, ribThickness / 2 + length));
            ctx.DrawLine(pen, new Point(ribThickness / 2, -ribThickness / 2), new Point(ribThickness / 2 + length, -ribThickness / 2 - length));
        }

        public override Rect Perimeter() {
            // Without a rib item and its rib the thickness cannot be computed, so the base
            // rectangle is used.
            if (RibItem == null || RibItem.Rib == null) return base.Perimeter();

            // This reduces to Rib.Thickness / (Scale · RibItem.Scale). For example, thickness 6
            // with scales 1.512 and 1 gives about 3.97.
            var ribThickness = RibItem.Rib.Thickness * 2
                               / Scale / (2 * RibItem.Scale);
            double length = 10.0 * Math.Sqrt(2);

            // The rectangle spans ±(t/2 + length) on both axes, so it just contains the outer ends
            // of all four strokes.
            return new Rect(-ribThickness / 2 - length, -ribThickness / 2 - length, ribThickness + 2 * length, ribThickness + 2 * length);
        }

        public override bool HasPropertyEnabled(string propertyName) {
            if (propertyName == IsAlignedAlongSegmentProperty) return true;
            if (propertyName == IsGeneralPurposeProperty) return true;
            return base.HasPropertyEnabled(propertyName);
        }

        public override IRibItemTemplate Copy() { return new КроссингТипаПерекрестныйМост(); }

        public override int Code { get { return 42; } }
        public override string OriginalDisplayName { get { return "Кроссинг типа \"перекрестный мост\", общешахтный"; } }
        public override string CategoryName { get { return IoC.Language.Text(CommonUITextModule.CommonId); } }
        public override Guid? CreationModeId { get { return GeneralObjectDisplayModeId; } }
        public override ImageSource IconSource {
            get {
                return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/crossing.png", UriKind.RelativeOrAbsolute);
            }
        }
    }
}
