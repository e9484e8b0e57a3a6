using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    /// <summary>
    /// Water fire-suppression unit: a line, a diamond with a centre dot, and drive arcs.
    /// </summary>
    internal class УстановкаПожаротушения1: RibItemTemplateBase
    {
        private const double DriveRadius = 3.5;

        static УстановкаПожаротушения1()
        {
            BorderGeometry = new StreamGeometry();
            DriveGeometry = new StreamGeometry();
            Pen = IoC.RenderCache.Pen(Brushes.Red, 1);

            using (var ctx = BorderGeometry.Open())
            {
                ctx.BeginFigure(new Point(-10, 0), true /* is filled */, true /* is closed */);
                ctx.LineTo(new Point(0, -10), true /* is stroked */, false /* is smooth join */);
                ctx.LineTo(new Point(10, 0), true /* is stroked */, false /* is smooth join */);
                ctx.LineTo(new Point(0, 10), true /* is stroked */, false /* is smooth join */);
            }
            

            using (var ctx = DriveGeometry.Open())
            {
                // Left arc
                ctx.BeginFigure(new Point(-3.5, 0), false /* is filled */, false /* is closed */);
                // With equal radii the 90° rotation has no effect. This arc runs through the
                // lower-left quarter around the origin.
                ctx.ArcTo(new Point(0, DriveRadius), new Size(DriveRadius, DriveRadius), 90 /* angle, in degrees, of rotation of the ellipse against the x-axis */,
                    false /* is large arc */, SweepDirection.Counterclockwise, true /* is stroked */, true /* is smooth join */);
                // The stem goes down to y = 7.5, still inside the diamond, whose lower vertex is
                // at y = 10.
                ctx.LineTo(new Point(0, 7.5), true /* is stroked */, true /* is smooth join */);

                // Right arc
                ctx.LineTo(new Point(0, DriveRadius), false /* is stroked */, true /* is smooth join */);
                ctx.ArcTo(new Point(DriveRadius, 0), new Size(DriveRadius, DriveRadius), 90 /* angle, in degrees, of rotation of the ellipse against the x-axis */,
                    false /* is large arc */, SweepDirection.Counterclockwise, true /* is stroked */, true /* is smooth join */);
            }

            BorderGeometry.Freeze();
            DriveGeometry.Freeze();
            Pen.Freeze();
        }

        public override double Scale
        {
            get { return 1.512; }
        }

        public override IRibItemTemplate Copy()
        {
            return new УстановкаПожаротушения1();
        }

        public override int Code
        {
			get { return 162; }
        }

        public override string OriginalDisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Fire suppression system (hand drive, volume protecion)" : "Установка пожаротушения водяная с ручным приводом для защиты объема"; }
        }

		public override string CategoryName
		{
			get { return IoC.Language.Text(CoalFireProtectionText.FireProtectionId); }
		}

        public override Guid? CreationModeId
        {
            get { return GeneralObjectDisplayModeId; }
        }

        public override ImageSource IconSource
        {
            get { return CreateIconFromRendering(); }
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == IsGeneralPurposeProperty)
                return true;

            return base.HasPropertyEnabled(propertyName);
        }

        public override Rect Perimeter()
        {
            return new Rect(-15, -10, 30, 20);
        }

        public override void OnRender(System.Windows.Media.DrawingContext ctx)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");

            // Line
            ctx.DrawLine(Pen, new Point(-12.5, 0), new Point(12.5, 0));

            // Border
            ctx.DrawGeometry(Brushes.White, Pen, BorderGeometry);
            // The diamond is drawn after the line and filled white, so it hides the line between x
            // -10 and 10 and leaves only stubs out to ±12.5. The dot goes on top of the fill.
            ctx.DrawEllipse(Brushes.Red, Pen, new Point(), 1.5, 1.5);

            // Drive
            ctx.DrawGeometry(null, Pen, DriveGeometry);
        }

        private static StreamGeometry BorderGeometry;
        private static StreamGeometry DriveGeometry;
        private static Pen Pen;
    }
}
