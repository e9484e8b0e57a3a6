/*
 * Draws a pump as a circle of radius 15: white above, a black band at the bottom, and a black line
 * across. The fill is clipped to the circle before the outline is drawn. The pump and
 * general-purpose properties are enabled, and the category comes from the water-pipes text.
 */
using System;
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems {
    class Насос : RibItemTemplateBase {
        public override double OrderIndex { get { return 10001; } }

        public override double Scale { get { return 1.512 /* == 3.024/2 */; } }

        public override void OnRender(DrawingContext ctx) {
            // The clip trims the two rectangles below to the circle, so their square corners do
            // not show.
            ctx.PushClip(new EllipseGeometry(new Point(), 15, 15));

            ctx.DrawRectangle(Brushes.White, null, new Rect(-15, -15, 30, 20));
            // The black band covers y from 5 to 15. The white rectangle covers -15 to 5.
            ctx.DrawRectangle(Brushes.Black, null, new Rect(-15, 5, 30, 10));

            var contourPen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black, 1), 1);
            ctx.DrawLine(contourPen, new Point(-15, -5), new Point(15, -5));

            // Pop runs before the outline is drawn. If it ran after, the clip would cut off the
            // outer half of the outline's stroke.
            ctx.Pop();
            ctx.DrawEllipse(null, contourPen, new Point(), 15, 15);
        }

        public override bool HasPropertyEnabled(string propertyName) {
            if (propertyName == IsGeneralPurposeProperty) return true;
            if (propertyName == IsPumpProperty) return true;
            return base.HasPropertyEnabled(propertyName);
        }

        /// <summary>
        /// Matches the radius-15 circle exactly.
        /// </summary>
        public override Rect Perimeter() { return new Rect(-15, -15, 30, 30); }

        public override IRibItemTemplate Copy() { return new Насос(); }

        public override int Code { get { return 119; } }

        public override string OriginalDisplayName {
            get { return "Насос и насосная станция стационарные"; }
        }

        public override string CategoryName { get { return IoC.Language.Text(CommonUITextModule.WaterPipesId); } }

        public override Guid? CreationModeId { get { return GeneralObjectDisplayModeId; } }
        public override ImageSource IconSource {
            get {
                return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/pump.png", UriKind.RelativeOrAbsolute);
            }
        }
    }
}
