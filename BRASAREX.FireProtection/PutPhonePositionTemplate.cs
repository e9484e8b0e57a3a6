/*
 * Template for a telephone installation point. It draws a red-outlined white circle with the same
 * T-shaped stroke mark used for the television post and has fixed code 4. It chooses its Russian
 * or English name from IoC.LanguageIsEnglish and is created in the general object display mode.
 * The mark geometry is a frozen static built once per type.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection
{
    /// <summary>
    /// Место установки телефона. ЭЛ13э, пункт 2,04.
    /// </summary>
    class МестоУстановкиТелефона : RibItemTemplateBase
    {
        #region CreateIcon

        static readonly StreamGeometry LetterGeometry;

        static МестоУстановкиТелефона()
        {
            LetterGeometry = new StreamGeometry();
            using (var context = LetterGeometry.Open())
            {
                context.BeginFigure(new Point(0, 5), false, false);
                context.LineTo(new Point(0, -4), true, true);
                context.BeginFigure(new Point(4, -4), false, false);
                context.LineTo(new Point(-4, -4), true, true);
            }
            // Freezing makes the shared geometry read-only, so it can be used from any thread and
            // by every render without change notifications.
            LetterGeometry.Freeze();
        }

        public override double Scale => 1.512;

        public override void OnRender(DrawingContext ctx)
        {
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Red), 1);

            // A radius of 10 around the origin gives a 20-unit circle that encloses the mark,
            // whose points lie within -4..5 vertically.
            ctx.DrawEllipse(Brushes.White, pen, new Point(0, 0), 10, 10);
            ctx.DrawGeometry(null, pen, LetterGeometry);
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            // Only the general-purpose property is switched on here; any other name gets the base
            // answer.
            if (propertyName == BRASAREX.WelmeRen.Common.RibItemTemplateBase.IsGeneralPurposeProperty)
                return true;
            return base.HasPropertyEnabled(propertyName);
        }

        #endregion

        public override IRibItemTemplate Copy()
        {
            return new МестоУстановкиТелефона();
        }

        public override int Code => 4;

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Telephone" : "Место установки телефона";

        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);

        public override Guid? CreationModeId => GeneralObjectDisplayModeId;

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a4.png", UriKind.RelativeOrAbsolute);
    }
}
