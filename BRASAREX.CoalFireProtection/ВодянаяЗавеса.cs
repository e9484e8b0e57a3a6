using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class ВодянаяЗавеса : RibItemTemplateBase
    {
        /// <summary>
        /// Freezes the shared static pen; the static field initializer has already created it
        /// before this constructor runs.
        /// </summary>
        public ВодянаяЗавеса() { Pen.Freeze(); }

        public override double Scale { get { return 1.512; } }

        public override IRibItemTemplate Copy() { return new ВодянаяЗавеса(); }

        public override int Code { get { return 161; } }

        public override string OriginalDisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Fire water curtain" : "Противопожарная водяная завеса"; }
        }

        public override string CategoryName { get { return IoC.Language.Text(CoalFireProtectionText.FireProtectionId); } }

        /// <summary>
        /// Used to force the RenderMode to be GeneralObjects
        /// </summary>
        public override Guid? CreationModeId { get { return GeneralObjectDisplayModeId; } }

        public override ImageSource IconSource { get { return CreateIconFromRendering(); } }

        /// <returns true if the property is enabled, false otherwise.</returns>
        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == IsGeneralPurposeProperty) { return true; }

            return base.HasPropertyEnabled(propertyName);
        }

        /// <returns>The perimeter of the item, used for choosing which item to select when clicking.</returns>
        public override Rect Perimeter() { return new Rect(-30.0 / 2, -20.0 / 2, 30.0, 20.0); }

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null)
            {
                throw new ArgumentNullException("ctx");
            }

            // Posts stand at x = -12.5, 0 and 12.5 and run from y = -10 to 10, the full height of
            // the 30 by 20 selection rectangle.
            ctx.DrawLine(Pen, new Point(0, -20.0 / 2), new Point(0, 20.0 / 2));
            ctx.DrawLine(Pen, new Point(-25.0 / 2, -20.0 / 2), new Point(-25.0 / 2, +20.0 / 2));
            ctx.DrawLine(Pen, new Point(+25.0 / 2, -20.0 / 2), new Point(+25.0 / 2, +20.0 / 2));

            ctx.DrawLine(Pen, new Point(-25.0 / 2, -20.0 / 2), new Point(+25.0 / 2, -20.0 / 2));

            // Spray lines start at y = 5 on each post and open to 2.5 either side at the bottom
            // edge; the outer ones reach x = ±15, exactly the width of the selection rectangle.
            ctx.DrawLine(Pen, new Point(0, 20.0 / 4), new Point(25.0 / 10, 20.0 / 2));
            ctx.DrawLine(Pen, new Point(0, 20.0 / 4), new Point(-25.0 / 10, 20.0 / 2));

            ctx.DrawLine(Pen, new Point(-25.0 / 2, 20.0 / 4), new Point(-25.0 / 2 + 25.0 / 10, 20.0 / 2));
            ctx.DrawLine(Pen, new Point(-25.0 / 2, 20.0 / 4), new Point(-25.0 / 2 - 25.0 / 10, 20.0 / 2));

            ctx.DrawLine(Pen, new Point(+25.0 / 2, 20.0 / 4), new Point(+25.0 / 2 - 25.0 / 10, 20.0 / 2));
            ctx.DrawLine(Pen, new Point(+25.0 / 2, 20.0 / 4), new Point(+25.0 / 2 + 25.0 / 10, 20.0 / 2));

            // The circles are drawn last so their white fill hides where the spray lines meet each
            // post at y = 5.
            ctx.DrawEllipse(Brushes.White, Pen, new Point(0, 20.0 / 4), 25.0 / 10, 25.0 / 10);
            ctx.DrawEllipse(Brushes.White, Pen, new Point(-25.0 / 2, 20.0 / 4), 25.0 / 10, 25.0 / 10);
            ctx.DrawEllipse(Brushes.White, Pen, new Point(+25.0 / 2, 20.0 / 4), 25.0 / 10, 25.0 / 10);
        }

        static Pen Pen = IoC.RenderCache.Pen(Brushes.Red, 1);
    }
}
