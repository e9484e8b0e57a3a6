/*
 * Draws a white circle of radius 10 at the origin with a red outline and a red open stroke inside
 * it, at a fixed Scale of 1.512. The inner stroke is a static, frozen StreamGeometry built once in
 * the static constructor and shared by every instance. OnRender strokes it without a fill after
 * the circle, so it sits on top. Only the general-purpose property is enabled here; other names go
 * to the base.
 */
using System;
using BRASAREX.WelmeRen.Common;
using System.Windows.Media;
using System.Windows;

namespace BRASAREX.AdvancedRibItems
{
    // Id: 33
    internal class СкладРеспираторов : RibItemTemplateBase
    {
        public override double OrderIndex => 2013;

        public override double Scale => 1.512;

        public override void OnRender(DrawingContext ctx)
        {
            Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Red), 1);

            ctx.DrawEllipse(Brushes.White, pen, new Point(0, 0), 10, 10);

            ctx.DrawGeometry(null, pen, LetterGeometry);
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            switch (propertyName)
            {
                case IsGeneralPurposeProperty:
                    return true;
            }
            return base.HasPropertyEnabled(propertyName);
        }

        public override IRibItemTemplate Copy()
        {
            return new СкладРеспираторов();
        }

        public override int Code => 33;

        public override string OriginalDisplayName => "Место хранения респираторов";

        private static readonly StreamGeometry LetterGeometry;

        public override string CategoryName => IoC.Language.Text(Common.CommonUITextModule.CommonId);

        public override Guid? CreationModeId => GeneralObjectDisplayModeId;

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a33.png");

        static СкладРеспираторов()
        {
            LetterGeometry = new StreamGeometry();
            using (StreamGeometryContext c = LetterGeometry.Open())
            {
                c.BeginFigure(new Point(-2, 4), false, false);
                // A vertical stem from (-2,4) up to (-2,-4).
                c.LineTo(new Point(-2, -4), true, true);
                // The arc goes from (-2,-4) back down to (-2,0), 4 apart, with radius 2.5. Its
                // centre therefore lands about 1.5 to the right, at (-0.5,-2). The clockwise large
                // arc loops out on the right to x ≈ 2.
                c.ArcTo(new Point(-2, 0), new Size(2.5, 2.5), 0, true, SweepDirection.Clockwise, true, true);
            }
            LetterGeometry.Freeze();
        }
    }
}
