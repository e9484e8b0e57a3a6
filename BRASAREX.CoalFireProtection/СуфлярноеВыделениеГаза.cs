/*
 * Describes a gas-emission-site symbol: a white circle with a black outline, crossed by a thick
 * red horizontal bar. Unlike the nozzle templates, it has no static constructor. Its two pens come
 * from static field initializers that draw on the shared render cache.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class СуфлярноеВыделениеГаза: RibItemTemplateBase
	{
        public override double Scale
        {
            // Half the nozzle templates' scale; the suppression-system templates use the same
            // value.
            get { return 1.512; }
        }

        public override IRibItemTemplate Copy()
        {
            return new СуфлярноеВыделениеГаза();
        }

        public override int Code
        {
			get { return 177; }
		}

        public override string OriginalDisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Suflyarny gas emission site" : "Место суфлярного выделения газа"; }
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
            // A square from -15 to 15 on both axes, leaving 5 units of margin around the radius-10
            // circle.
            return new Rect(-15, -15, 30, 30);
        }

        public override void OnRender(System.Windows.Media.DrawingContext ctx)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");

            // Circle
            ctx.DrawEllipse(Brushes.White, BlackPen, new Point(), 10, 10);

            // Line
            ctx.DrawLine(RedPen, new Point(-6, 0), new Point(6, 0));
        }




        private static Pen BlackPen = IoC.RenderCache.Pen(Brushes.Black, 1);
        /// <summary>
        /// Thickness 3 with round caps extends the bar drawn from -6 to 6 to about -7.5 to 7.5,
        /// which keeps it inside the circle.
        /// </summary>
        private static Pen RedPen = IoC.RenderCache.Pen(Brushes.Red, 3, PenLineCap.Round, PenLineCap.Round);
	}
}
