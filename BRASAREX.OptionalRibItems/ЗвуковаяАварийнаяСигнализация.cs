/*
 * Describes an alarm item type whose symbol is a single frozen geometry. The symbol is a 7 by 9
 * rectangle with two short stubs above and below it, plus a trapezoid joined to its right side
 * that widens from 9 to 20 units tall. The geometry is built once in the static constructor, and
 * at render time every figure is filled white and stroked black. The item enables the
 * general-purpose property, sits in the common category and is created in the general-object
 * display mode.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{
    class ЗвуковаяАварийнаяСигнализация : RibItemTemplateBase
    {
        private static readonly StreamGeometry _geometry;

        static ЗвуковаяАварийнаяСигнализация()
        {
            _geometry = new StreamGeometry();
            using (var ctx = _geometry.Open())
            {
                // These two figures have only two points each, so closing them adds nothing. Both
                // sit at x = -4 and render as stubs that run from y = 7.5 and y = -7.5 to the
                // rectangle's top and bottom edges at y = ±4.5.
                ctx.BeginFigure(new Point(-4, 7.5), true, true);
                ctx.LineTo(new Point(-4, 4.5), true, true);

                ctx.BeginFigure(new Point(-4, -7.5), true, true);
                ctx.LineTo(new Point(-4, -4.5), true, true);

                ctx.BeginFigure(new Point(-0.5, 4.5), true, true);

                // Closing returns to (-0.5, 4.5), which gives a rectangle spanning x from -7.5 to
                // -0.5 and y from -4.5 to 4.5.
                ctx.PolyLineTo(new List<Point>
                                   {
                                        new Point(-0.5, -4.5),
                                        new Point(-7.5, -4.5), 
                                        new Point(-7.5, 4.5)
                                   }, true, true);

                // Starts on the rectangle's right edge, so the trapezoid shares that edge, and
                // flares out to the full height from y = -10 to 10 at x = 7.5.
                ctx.BeginFigure(new Point(-0.5, 4.5), true, true);
                ctx.PolyLineTo(new List<Point>
                                   {
                                        new Point(7.5, 10), 
                                        new Point(7.5, -10), 
                                        new Point(-0.5, -4.5)
                                   }, true, true);
                
            }
            _geometry.Freeze();
        }

        public override double Scale
        {
            get
            {
                return 1.512;
            }
        }

        public override void OnRender(DrawingContext ctx)
        {
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black, 1));
            ctx.DrawGeometry(Brushes.White, pen, _geometry);
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == IsGeneralPurposeProperty)
                return true;

            return base.HasPropertyEnabled(propertyName);
        }

        public override IRibItemTemplate Copy()
        {
            return new ЗвуковаяАварийнаяСигнализация();
        }

        public override int Code
        {
            get
            {
                return 39;
            }
        }

        public override string OriginalDisplayName
        {
            get
            {
                return "Звуковая аварийная сигнализация";
            }
        }

        public override string CategoryName
        {
            get { return Language.Text(CommonUITextModule.CommonId); }
        }

        public override Guid? CreationModeId
        {
            get { return GeneralObjectDisplayModeId; }
        }

        public override ImageSource IconSource
        {
            get
            {
                return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a39.png", UriKind.RelativeOrAbsolute);
            }
        }
    }
}
