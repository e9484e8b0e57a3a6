/*
 * Draws the fireplug symbol as a red-outlined circle with three blades spaced 120 degrees apart. A
 * static constructor builds and freezes the circle, one blade and a private red pen, all shared by
 * every instance. OnRender draws the blade three times under rotations and then covers the centre
 * with the circle. Visibility and creation both use DisplayPipesMode.ModeId.
 */
using System;
using System.Windows;
using System.Windows.Media;    
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection
{
    internal class Fireplug : RibItemTemplateBase
    {
        /// <summary>
        /// This is the circle's radius; Perimeter adds 5 to it on every side.
        /// </summary>
        public const double Radius = 10d;
        private static readonly StreamGeometry Circle;
        private static readonly StreamGeometry TopBlade;
        private static readonly Pen Pen;

        public override double Scale => 1.512;    

        static Fireplug()
        {
            Circle = new StreamGeometry();
            TopBlade = new StreamGeometry();
            Pen = new Pen
            {
                Brush = new SolidColorBrush(Colors.Red),
                Thickness = 1
            };

            using (StreamGeometryContext gc = Circle.Open())
            {
                // Two half-circle arcs of radius 10, from (0,10) to (0,-10) and back, close into a
                // full filled circle centred on the origin.
                gc.BeginFigure(new Point(0, Radius), true, true);
                gc.ArcTo(new Point(0, -Radius), new Size(Radius, Radius), 0, true, SweepDirection.Clockwise, true, true);
                gc.ArcTo(new Point(0, Radius), new Size(Radius, Radius), 0, true, SweepDirection.Clockwise, true, true);
            }

            Circle.Freeze();

            using (var gc = TopBlade.Open())
            {
                // The chord from (0,-13.5) to (0,-1.5) is 12 long, twice the radius of 6, so the
                // arc is a half circle. The closed figure is therefore a half disc above the
                // origin that reaches 13.5 out.
                gc.BeginFigure(new Point(0, -13.5), true, true);
                gc.ArcTo(new Point(0, -1.5), new Size(6, 6), 0, true, SweepDirection.Counterclockwise, true, true);
            }

            TopBlade.Freeze();

            // The pen is frozen like the geometries, so every instance shares one immutable pen
            // instead of going through RenderCache.
            Pen.Freeze();
        }


        public override Rect Perimeter()
        {
            // With Radius 10 this gives a 30 by 30 box from -15 to 15, which holds the blades that
            // reach 13.5 from the centre.
            return new Rect(-Radius - 5, -Radius - 5, (Radius + 5) * 2, (Radius + 5) * 2);
        }

        public override void OnRender(DrawingContext ctx)
        {           
            // The unrotated blade points up. The -120 and 120 degree rotations about the origin
            // place the other two, and each Pop removes its rotation before the next one is
            // pushed.
            ctx.DrawGeometry(Brushes.White, Pen, TopBlade);

            var transform = new RotateTransform(-120d);
            transform.Freeze();
            ctx.PushTransform(transform);
            ctx.DrawGeometry(Brushes.White, Pen, TopBlade);
            ctx.Pop();

            transform = new RotateTransform(120d);
            transform.Freeze();
            ctx.PushTransform(transform);
            ctx.DrawGeometry(Brushes.White, Pen, TopBlade);
            ctx.Pop();

            // The circle is drawn last, so its white fill covers the blades inside radius 10. Only
            // their outer parts, between 10 and 13.5, stay visible around it.
            ctx.DrawGeometry(Brushes.White, Pen, Circle);
        }

        public override bool IsVisible
        {
            get
            {
                // The symbol is hidden whenever the water pipes display mode is off, whatever the
                // base class reports.
                return IoC.Scene.HasDisplayModeEnabled(DisplayPipesMode.ModeId) && base.IsVisible;
            }
        }

        public override IRibItemTemplate Copy()
        {
            return new Fireplug();
        }

        public override int Code
        {
            get
            {
                return 153;
            }
        }

        public override string OriginalDisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Кран пожарный (соединительная головка)";
                else
                    return "Fireplug";
            }
        }

        public override Guid? CreationModeId
        {
            get
            {
                return DisplayPipesMode.ModeId;
            }
        }

        public override bool GOST { get { return true; } }

        public override string CategoryName
        {
            get
            {
                return IoC.Language.Text(FireProtectionText.FireProtectionId);
            }
        }

        public override ImageSource IconSource
        {
            get
            {
                return CreateIconFromRendering();
            }
        }
    }
}
