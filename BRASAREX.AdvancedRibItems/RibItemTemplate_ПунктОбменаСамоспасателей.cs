/*
 * Draws a white circle of radius 10 at the origin with a red outline and a red open arc inside it,
 * at a fixed Scale of 1.512. The arc is a static, frozen StreamGeometry built once by the static
 * constructor. OnRender strokes the arc without a fill after drawing the circle. Only the
 * general-purpose property is enabled here; other names go to the base.
 */
using System;
using BRASAREX.WelmeRen.Common;
using System.Windows.Media;
using System.Windows;

namespace BRASAREX.AdvancedRibItems
{
    // Id: 1
    internal class ПунктОбменаСамоспасателей : RibItemTemplateBase
    {
        public override double OrderIndex => 2012;

        public override double Scale => 1.512;

        public override void OnRender(DrawingContext ctx)
        {
            Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Red), 1);

            ctx.DrawEllipse(Brushes.White, pen, new Point(0, 0), 10, 10);

            // A null brush means the open arc is only stroked, in the same red pen as the circle.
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
            return new ПунктОбменаСамоспасателей();
        }

        public override int Code => 1;

        public override string OriginalDisplayName => "Место хранения самоспасателей";

        private static readonly StreamGeometry LetterGeometry;

        public override string CategoryName => IoC.Language.Text(Common.CommonUITextModule.CommonId);

        public override Guid? CreationModeId => GeneralObjectDisplayModeId;

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a1.png");

        static ПунктОбменаСамоспасателей()
        {
            LetterGeometry = new StreamGeometry();
            using (StreamGeometryContext c = LetterGeometry.Open())
            {
                c.BeginFigure(new Point(3, 3), false, false);
                // The endpoints (3,3) and (3,-3) are 6 apart and the radius is 4, so the centre
                // lies √(4²−3²) ≈ 2.65 left of the chord, at about (0.35,0). The clockwise large
                // arc goes round the left side and reaches x ≈ -3.65.
                c.ArcTo(new Point(3, -3), new Size(4, 4), 0, true, SweepDirection.Clockwise, true, true);
            }
            // Freezing makes the shared geometry read-only, so WPF can use it across threads and
            // renders.
            LetterGeometry.Freeze();
        }
    }
}
