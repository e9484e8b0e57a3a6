/*
 * Draws a tube crossing: a line across the rib with a V of two strokes flaring out from each end.
 * The bounding rectangle is built from the rib's thickness to match. The template can be aligned
 * along a segment and is general-purpose.
 */
using System;
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems {
    class ТрубчатыйКроссинг : RibItemTemplateBase {
        public override double OrderIndex { get { return 2021; } }

        public override double Scale { get { return 1.512 /* == 3.024/2 */; } }

        public override void OnRender(DrawingContext ctx) {
            var ribThickness = RibThickness();
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black, 1), 1.5, PenLineCap.Round, PenLineCap.Round);

            // The central line spans exactly the rib's thickness, from -t/2 to t/2.
            ctx.DrawLine(pen, new Point(0, -ribThickness / 2), new Point(0, ribThickness / 2));

            // Each stroke goes 10 units out in x and 10 units further out in y from its end of the
            // central line. This gives a V above the rib and an inverted V below it.
            ctx.DrawLine(pen, new Point(0, -ribThickness / 2), new Point(-10, -ribThickness / 2 - 10));
            ctx.DrawLine(pen, new Point(0, -ribThickness / 2), new Point(10, -ribThickness / 2 - 10));
            ctx.DrawLine(pen, new Point(0, ribThickness / 2), new Point(-10, ribThickness / 2 + 10));
            ctx.DrawLine(pen, new Point(0, ribThickness / 2), new Point(10, ribThickness / 2 + 10));
        }

        /// <summary>
        /// Without a rib item and its rib the thickness is unknown, so the base rectangle is
        /// returned.
        /// </summary>
        public override Rect Perimeter() {
            if (RibItem == null || RibItem.Rib == null) return base.Perimeter();
            // This reduces to Rib.Thickness / (Scale · RibItem.Scale). For example, thickness
            // 3.024 with scales 1.512 and 1 gives 2.
            var ribThickness = RibItem.Rib.Thickness * 2
                               / Scale / (2 * RibItem.Scale);
            // The rectangle spans x from -10 to 10 and y to ±(t/2 + 10), which are exactly the
            // tips of the four flared strokes.
            return new Rect(-10, -ribThickness / 2 - 10, 20, ribThickness + 20);
        }

        public override bool HasPropertyEnabled(string propertyName) {
            if (propertyName == IsAlignedAlongSegmentProperty) return true;
            if (propertyName == IsGeneralPurposeProperty) return true;
            return base.HasPropertyEnabled(propertyName);
        }

        public override IRibItemTemplate Copy() { return new ТрубчатыйКроссинг(); }

        public override int Code { get { return 118; } }
        public override string OriginalDisplayName { get { return "Кроссинг трубчатый участковый"; } }
        public override string CategoryName { get { return IoC.Language.Text(CommonUITextModule.CommonId); } }
        public override Guid? CreationModeId { get { return GeneralObjectDisplayModeId; } }
        public override ImageSource IconSource {
            get {
                return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/tube_crossing.png", UriKind.RelativeOrAbsolute);
            }
        }
    }
}
