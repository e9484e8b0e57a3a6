/*
 * Describes an automatic-drive, local-protection suppression symbol: a white-filled red diamond
 * with a red dot at its centre and no line through it. The static constructor builds and freezes
 * the diamond and pen once for the type. Every instance reuses them in OnRender, and the other
 * overrides return fixed metadata.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class УстановкаПожаротушения4: RibItemTemplateBase
    {
        static УстановкаПожаротушения4()
        {
            BorderGeometry = new StreamGeometry();
            Pen = IoC.RenderCache.Pen(Brushes.Red, 1);

            using (var ctx = BorderGeometry.Open())
            {
                // Closed, filled diamond reaching 10 units along each axis from the origin.
                ctx.BeginFigure(new Point(-10, 0), true /* is filled */, true /* is closed */);
                ctx.LineTo(new Point(0, -10), true /* is stroked */, false /* is smooth join */);
                ctx.LineTo(new Point(10, 0), true /* is stroked */, false /* is smooth join */);
                ctx.LineTo(new Point(0, 10), true /* is stroked */, false /* is smooth join */);
            }

            // Freezing makes the shared geometry and pen immutable for all instances.
            BorderGeometry.Freeze();
            Pen.Freeze();
        }

        public override double Scale
        {
            get { return 1.512; }
        }

        public override IRibItemTemplate Copy()
        {
            return new УстановкаПожаротушения4();
        }

        public override int Code
        {
			// Three above УстановкаПожаротушения1's 162, giving 165.
			get { return 162 + 3; }
		}

        public override string OriginalDisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Fire suppression system (automatic drive, local protecion)" : "Установка пожаротушения водяная с автоматическим приводом для локальной защиты"; }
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
            // Enables the general-purpose property in addition to whatever the base class allows.
            if (propertyName == IsGeneralPurposeProperty)
                return true;

            return base.HasPropertyEnabled(propertyName);
        }

        public override Rect Perimeter()
        {
            // Keeps the ±15 width of the sibling templates, although the diamond itself spans only
            // -10 to 10.
            return new Rect(-15, -10, 30, 20);
        }

        public override void OnRender(System.Windows.Media.DrawingContext ctx)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");

            // Border
            ctx.DrawGeometry(Brushes.White, Pen, BorderGeometry);
            // Drawn after the diamond so that its white fill does not cover the 1.5-radius dot.
            ctx.DrawEllipse(Brushes.Red, Pen, new Point(), 1.5, 1.5);
        }

        private static StreamGeometry BorderGeometry;
        private static Pen Pen;
    }
}
