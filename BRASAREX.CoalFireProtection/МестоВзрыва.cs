/*
 * Defines the map symbol for an explosion site: a small white circle with four black arrows
 * pointing out from it up, down, right and left. The static constructor builds one arrow shape
 * once. OnRender draws that shape four times, each under a different rotation about the origin.
 * The symbol's Scale is 3.024, twice the 1.512 of the neighbouring templates.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class МестоВзрыва : RibItemTemplateBase
    {
        static МестоВзрыва()
        {
            Pen = IoC.RenderCache.Pen(Brushes.Black, 0.5);
            ArrowGeometry = new StreamGeometry();
            // The open figure runs up the shaft from the circle edge at y = -5.5 to y = -9.5. It
            // then goes round the head triangle with corners (-2, -9.5), (0, -12.5) and (2, -9.5),
            // and filling it in black makes the head solid.
            using (StreamGeometryContext ctx = ArrowGeometry.Open())
            {
                ctx.BeginFigure(new Point(0, -5.5), true, false);
                ctx.LineTo(new Point(0, -9.5), true, false);
                ctx.LineTo(new Point(-2, -9.5), true, false);
                ctx.LineTo(new Point(0, -12.5), true, false);
                ctx.LineTo(new Point(2, -9.5), true, false);
                ctx.LineTo(new Point(0, -9.5), true, false);
            }

            ArrowGeometry.Freeze();
            Pen.Freeze();
        }

        /// <summary>
        /// Radius matches the arrow's start point at y = -5.5, so each shaft begins on the outline
        /// of the circle.
        /// </summary>
        public const double Radius = 5.5;
        public const double ArrowLength = 4;
        public const double ArrowSize = 2;

        public override double Scale { get { return 3.024; } }

        public override IRibItemTemplate Copy() { return new МестоВзрыва(); }

        public override int Code { get { return 174; } }

        public override string OriginalDisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Explosion site" : "Место взрыва"; }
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
        public override Rect Perimeter() { return new Rect(-15.0, -15.0, 30.0, 30.0); }

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null) { throw new System.ArgumentNullException("ctx"); }

            ctx.DrawEllipse(Brushes.White, Pen, new Point(), Radius, Radius);
            ctx.DrawGeometry(Brushes.Black, Pen, ArrowGeometry);

            // Each rotation turns about the origin: 180 points the copy down, 90 right and -90
            // left, since positive angles turn clockwise on screen. Every PushTransform is paired
            // with Pop, so the next arrow starts from the unrotated context.
            RotateTransform t = new RotateTransform(180);
            t.Freeze();
            ctx.PushTransform(t);
            ctx.DrawGeometry(Brushes.Black, Pen, ArrowGeometry);
            ctx.Pop();

            t = new RotateTransform(90);
            t.Freeze();
            ctx.PushTransform(t);
            ctx.DrawGeometry(Brushes.Black, Pen, ArrowGeometry);
            ctx.Pop();

            t = new RotateTransform(-90);
            t.Freeze();
            ctx.PushTransform(t);
            ctx.DrawGeometry(Brushes.Black, Pen, ArrowGeometry);
            ctx.Pop();
        }

        static Pen Pen;
        static StreamGeometry ArrowGeometry;
    }
}
