/*
 * Draws a break across a rib: a vertical line with a zigzag at the rib's centre, extending 10
 * units past each side of the rib. The rib's thickness sets both the drawing and the bounding
 * rectangle. The template can be aligned along a segment and is marked with the rib-rupture and
 * general-purpose properties.
 */
using System;
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems {
    class ОбрывВыработки : RibItemTemplateBase {
        public override void OnRender(DrawingContext ctx) {
            var ribThickness = RibThickness();

            var contourPen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black, 1), 1, PenLineCap.Round, PenLineCap.Round);

            // For thickness t = 10 the path runs through (0,-15), (0,-3), (-3.7,-1.5), (3.7,1.5),
            // (0,3) and (0,15). The zigzag's size is proportional to t.
            ctx.DrawLine(contourPen, new Point(0, -ribThickness / 2 - 10), new Point(0, -.6 * ribThickness / 2));
            ctx.DrawLine(contourPen, new Point(0, -.6 * ribThickness / 2), new Point(-.37 * ribThickness, -.3 * ribThickness / 2));
            ctx.DrawLine(contourPen, new Point(-.37 * ribThickness, -.3 * ribThickness / 2), new Point(.37 * ribThickness, .3 * ribThickness / 2));
            ctx.DrawLine(contourPen, new Point(.37 * ribThickness, .3 * ribThickness / 2), new Point(0, .6 * ribThickness / 2));
            ctx.DrawLine(contourPen, new Point(0, .6 * ribThickness / 2), new Point(0, ribThickness / 2 + 10));
        }

        public override double OrderIndex { get { return 2009; } }

        public override Rect Perimeter() {
            if (RibItem == null || RibItem.Rib == null) return base.Perimeter();
            // This reduces to Rib.Thickness / (Scale · RibItem.Scale), the same thickness used by
            // the other rib-sized templates.
            var ribThickness = RibItem.Rib.Thickness * 2
                               / Scale / (2 * RibItem.Scale);
            // The height is t + 20, covering the 10-unit overhang on each side. The width is a
            // fixed 20, centred on the origin.
            return new Rect(-10, -ribThickness / 2 - 10, 20, ribThickness + 20);
        }

        public override IRibItemTemplate Copy() { return new ОбрывВыработки(); }

        public override int Code { get { return 25; } }

        public override string OriginalDisplayName {
            get { return "Обрыв выработки"; }
        }

        public override string CategoryName { get { return IoC.Language.Text(CommonUITextModule.CommonId); } }

        public override Guid? CreationModeId { get { return GeneralObjectDisplayModeId; } }

        public override ImageSource IconSource {
            get {
                return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a21.png", UriKind.RelativeOrAbsolute);
            }
        }
        /// <summary>
        /// The rib-rupture property is enabled only by this template in this document.
        /// </summary>
        public override bool HasPropertyEnabled(string propertyName) {
            if (propertyName == IsAlignedAlongSegmentProperty) return true;
            if (propertyName == IsRibRuptureProperty) return true;
            if (propertyName == IsGeneralPurposeProperty) return true;
            return base.HasPropertyEnabled(propertyName);
        }

        public override double Scale { get { return 1.512 /* == 3.024/2 */; } }
    }
}
