using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    /// <summary>
    /// Same as УстановкаПожаротушения1 but with no horizontal line; it keeps the drive arcs.
    /// </summary>
    internal class УстановкаПожаротушения3: RibItemTemplateBase
    {
        private const double DriveRadius = 3.5;

        /// <summary>
        /// IoC.RenderCache must be ready when this runs. Everything is frozen, so instances share
        /// it across threads.
        /// </summary>
        static УстановкаПожаротушения3()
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
                // Equal radii make the 90° rotation irrelevant; this arc covers the lower-left
                // quarter.
                ctx.ArcTo(new Point(0, DriveRadius), new Size(DriveRadius, DriveRadius), 90 /* angle, in degrees, of rotation of the ellipse against the x-axis */,
                    false /* is large arc */, SweepDirection.Counterclockwise, true /* is stroked */, true /* is smooth join */);
                // The stem ends at y = 7.5 and stays inside the diamond, whose lower vertex is at
                // y = 10.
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
            return new УстановкаПожаротушения3();
        }

        public override int Code
        {
			// 162 + 2 = 164.
			get { return 162 + 2; }
        }

        public override string OriginalDisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Fire suppression system (hand drive, local protecion)" : "Установка пожаротушения водяная с ручным приводом для локальной защиты"; }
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

            // Border
            ctx.DrawGeometry(Brushes.White, Pen, BorderGeometry);
            // Order matters: the dot and then the drive are painted over the diamond's white fill.
            ctx.DrawEllipse(Brushes.Red, Pen, new Point(), 1.5, 1.5);

            // Drive
            ctx.DrawGeometry(null, Pen, DriveGeometry);
        }

        private static StreamGeometry BorderGeometry;
        private static StreamGeometry DriveGeometry;
        private static Pen Pen;
    }
}
