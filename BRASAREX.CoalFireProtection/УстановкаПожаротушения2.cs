/*
 * Describes an automatic-drive, volume-protection suppression symbol: a red line through a
 * white-filled diamond with a red dot at its centre. The static constructor builds and freezes the
 * diamond geometry and pen once for the type, and OnRender draws them for every instance. The
 * other overrides return fixed metadata.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class УстановкаПожаротушения2: RibItemTemplateBase
    {
        static УстановкаПожаротушения2()
        {
            BorderGeometry = new StreamGeometry();
            Pen = IoC.RenderCache.Pen(Brushes.Red, 1);

            using (var ctx = BorderGeometry.Open())
            {
                // Diamond with vertices at (-10,0), (0,-10), (10,0) and (0,10); it must be filled
                // so that its white fill can mask the line.
                ctx.BeginFigure(new Point(-10, 0), true /* is filled */, true /* is closed */);
                ctx.LineTo(new Point(0, -10), true /* is stroked */, false /* is smooth join */);
                ctx.LineTo(new Point(10, 0), true /* is stroked */, false /* is smooth join */);
                ctx.LineTo(new Point(0, 10), true /* is stroked */, false /* is smooth join */);
            }

            // Freezing makes the shared static geometry and pen immutable for every instance.
            BorderGeometry.Freeze();
            Pen.Freeze();
        }

        public override double Scale
        {
            get { return 1.512; }
        }

        public override IRibItemTemplate Copy()
        {
            return new УстановкаПожаротушения2();
        }

        public override int Code
        {
			// One above УстановкаПожаротушения1's 162, giving 163.
			get { return 162 + 1; }
		}

        public override string OriginalDisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Fire suppression system (automatic drive, volume protecion)" : "Установка пожаротушения водяная с автоматическим приводом для защиты объема"; }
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
            // x spans -15 to 15 to hold the line's ends at ±12.5; y matches the diamond's ±10.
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
            // The line is drawn before the diamond, so the white fill hides its middle and only
            // 2.5-unit stubs stay visible past the side vertices; the dot comes last so that it
            // sits on top.
            ctx.DrawEllipse(Brushes.Red, Pen, new Point(), 1.5, 1.5);
        }

        private static StreamGeometry BorderGeometry;
        private static Pen Pen;
    }
}
