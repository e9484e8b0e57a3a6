/*
 * Template for the parking place of a foam-generator unit. It draws a red-stroked white circle
 * with three spokes from its centre and a triangular tail to the right, using round pen caps. The
 * tail is a frozen static geometry built once per type. Perimeter covers x -10..25 and y -10..10,
 * and the item is created in the general object display mode.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection
{
    /// <summary>
    /// Место стоянки пеногенераторной установки. ЭЛ13э, пункт 2,11.
    /// </summary>
    class ПеногенераторнаяУстановка : RibItemTemplateBase
    {
        #region CreateIcon

        static readonly StreamGeometry TailGeometry;

        const double TailLength = 8;

        static ПеногенераторнаяУстановка()
        {
            TailGeometry = new StreamGeometry();
            using (var context = TailGeometry.Open())
            {
                // Closed, filled triangle with a vertical edge at x=18 from y=8 to y=-8. Its apex
                // at (8,0) lies inside the circle of radius 10.
                context.BeginFigure(new Point(18, TailLength), true, true);
                context.LineTo(new Point(18, -TailLength), true, true);
                context.LineTo(new Point(TailLength, 0), true, true);
            }
            TailGeometry.Freeze();
        }

        public override double Scale => 1.512;

        public override void OnRender(DrawingContext ctx)
        {
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Red), 1, PenLineCap.Round, PenLineCap.Round);

            // The tail is drawn before the circle so the white circle covers its apex.
            ctx.DrawGeometry(Brushes.White, pen, TailGeometry);
            ctx.DrawEllipse(Brushes.White, pen, new Point(0, 0), 10, 10);
            ctx.DrawLine(pen, new Point(0, 0), new Point(10, 0));
            // 5√2 ≈ 7.07 on both axes puts the spoke ends on the circle, since their distance from
            // the centre is 5√2·√2 = 10.
            ctx.DrawLine(pen, new Point(0, 0), new Point(-5 * Math.Sqrt(2), 5 * Math.Sqrt(2)));
            ctx.DrawLine(pen, new Point(0, 0), new Point(-5 * Math.Sqrt(2), -5 * Math.Sqrt(2)));
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == BRASAREX.WelmeRen.Common.RibItemTemplateBase.IsGeneralPurposeProperty)
                return true;
            return base.HasPropertyEnabled(propertyName);
        }

        public override Rect Perimeter()
        {
            return new Rect(-10, -10, 35, 20);
        }

        #endregion

        public override IRibItemTemplate Copy()
        {
            return new ПеногенераторнаяУстановка();
        }

        public override int Code => 11;

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Foam generator" : "Место стоянки пеногенераторной установки";

        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);

        public override Guid? CreationModeId => GeneralObjectDisplayModeId;

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a11.png", UriKind.RelativeOrAbsolute);
    }
}
