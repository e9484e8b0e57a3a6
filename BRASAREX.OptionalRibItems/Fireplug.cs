/*
 * Describes a placeable item type drawn as a white circle of radius 10 with three white half-disc
 * blades behind it, all outlined in red. The static constructor builds the circle, the blade and
 * the pen once and freezes them, so every instance and every render uses the same objects.
 * OnRender draws the one blade geometry three times before drawing the circle: once unrotated,
 * then turned by -120 and by 120 degrees about the origin. The remaining members return fixed
 * metadata: the general-purpose property is enabled, the display name follows the language flag,
 * and the icon comes from CreateIconFromRendering.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{
    class Fireplug : RibItemTemplateBase
    {
        public const double Radius = 10;

        public override double Scale
        {
            get
            {
                return 1.512;
            }
        }

        /// <summary>
        /// Built once in the static constructor and frozen there; a frozen WPF geometry cannot be
        /// changed afterwards, which lets all instances share it.
        /// </summary>
        private static readonly StreamGeometry Circle, TopBlade;
        
        private static readonly Pen Pen;

        static Fireplug()
        {
            Circle = new StreamGeometry();
            TopBlade = new StreamGeometry();
            Pen = new Pen
            {
                Brush = new SolidColorBrush(Colors.Red),
                Thickness = 1,
            };

            using (var ctx = Circle.Open())
            {
                // One ArcTo cannot close a full circle because its start and end would coincide,
                // so the circle is two half-arcs, from (0,10) to (0,-10) and back.
                ctx.BeginFigure(new Point(0, Radius), true, true);
                ctx.ArcTo(new Point(0, -Radius), new Size(Radius, Radius), 0, true, SweepDirection.Clockwise, true, true);
                ctx.ArcTo(new Point(0, Radius), new Size(Radius, Radius), 0, true, SweepDirection.Clockwise, true, true);
            }
            Circle.Freeze();

            using (var ctx = TopBlade.Open())
            {
                // The chord from (0,-13.5) to (0,-1.5) is 12 long, exactly twice the arc radius 6,
                // so the blade is a closed half-disc centred at (0,-7.5) whose tip reaches 3.5
                // past the circle's top.
                ctx.BeginFigure(new Point(0, -Radius - 3.5), true, true);
                ctx.ArcTo(new Point(0, -Radius + 8.5), new Size(6, 6), 0, true, SweepDirection.Counterclockwise, true, true);
            }
            TopBlade.Freeze();

            Pen.Freeze();
        }

        public override Rect Perimeter()
        {
            // The 30 by 30 box centred on the origin encloses the blade tips, which lie 13.5 from
            // the centre.
            return new Rect(-15, -15, 30, 30);
        }
        
        public override void OnRender(DrawingContext ctx)
        {
            
            // Blades go first and the circle last, because each blade reaches down to y = -1.5,
            // inside the circle, and the circle's white fill must cover those inner parts.
            ctx.DrawGeometry(Brushes.White, Pen, TopBlade);
            // Rotation is about the origin, which is the circle's centre, so the three blades sit
            // 120 degrees apart.
            var st = new RotateTransform(-120);
            st.Freeze();
            ctx.PushTransform(st);
            ctx.DrawGeometry(Brushes.White, Pen, TopBlade);
            ctx.Pop();
            st = new RotateTransform(120);
            st.Freeze();
            ctx.PushTransform(st);
            ctx.DrawGeometry(Brushes.White, Pen, TopBlade);
            ctx.Pop();

            ctx.DrawGeometry(Brushes.White, Pen, Circle);
          
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == IsGeneralPurposeProperty)
                return true;

            return base.HasPropertyEnabled(propertyName);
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
                if (Language.LanguageIsEnglish)
                {
                    return "Fireplug";
                }
                else
                {
                    return "Кран пожарный (соединительная головка)";
                }
            }
        }

        public override Guid? CreationModeId
        {
            get { return GeneralObjectDisplayModeId; }
        }

        public override string CategoryName
        {
            get { return Language.Text(CommonUITextModule.CommonId); }
        }

        public override ImageSource IconSource
        {
            get { return CreateIconFromRendering(); }
        }
    }
}
