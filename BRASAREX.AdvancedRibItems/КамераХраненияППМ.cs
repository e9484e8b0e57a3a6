/*
 * Draws a red-outlined white circle of radius 10 with a small open three-stroke figure inside it.
 * The figure's geometry is built once in the static constructor and shared by every instance. It
 * uses half the doubled scale of the number templates and enables the general-purpose property.
 */
using System;
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems {
    class КамераХраненияППМ : RibItemTemplateBase {
        /// <summary>
        /// Shared by all instances. It is built once and frozen, so it is never rebuilt per render.
        /// </summary>
        static readonly StreamGeometry LetterGeometry;

        static КамераХраненияППМ() {
            LetterGeometry = new StreamGeometry();
            using (var letterGeometryCtx = LetterGeometry.Open()) {
                // The figure is neither filled nor closed. It goes up the left side from (-3,4) to
                // (-3,-4), across the top to (3,-4), and down to (3,4), forming a Π shape 6 wide
                // and 8 tall.
                letterGeometryCtx.BeginFigure(new Point(-3, 4), false, false);
                letterGeometryCtx.LineTo(new Point(-3, -4), true, true);
                letterGeometryCtx.LineTo(new Point(+3, -4), true, true);
                letterGeometryCtx.LineTo(new Point(+3, +4), true, true);
            }
            // Freezing makes the geometry immutable in WPF, so one instance can be reused across
            // every render and thread.
            LetterGeometry.Freeze();
        }

        public override double OrderIndex { get { return 2015; } }

        public override double Scale { get { return 1.512 /* == 3.024/2 */; } }

        public override void OnRender(DrawingContext ctx) {
            var contourPen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Red, 1), 1);
            ctx.DrawEllipse(Brushes.White, contourPen, new Point(), 10d, 10d);
            // The figure is stroked with the same red pen as the circle, with no fill.
            ctx.DrawGeometry(null, contourPen, LetterGeometry);
        }

        public override bool HasPropertyEnabled(string propertyName) {
            if (propertyName == IsGeneralPurposeProperty) return true;
            return base.HasPropertyEnabled(propertyName);
        }

        public override IRibItemTemplate Copy() { return new КамераХраненияППМ(); }

        public override int Code { get { return 2; } }
        public override string OriginalDisplayName { get { return "Камера хранения противопожарных материалов"; } }
        public override string CategoryName { get { return IoC.Language.Text(CommonUITextModule.CommonId); } }
        public override Guid? CreationModeId { get { return GeneralObjectDisplayModeId; } }
        public override ImageSource IconSource {
            get {
                return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a2.png", UriKind.RelativeOrAbsolute);
            }
        }
    }
}
