/*
 * Template for the parking place of a firefighting train: a red-outlined white 30×20 rectangle
 * split into four quarters by centre lines, with fixed code 117. It needs no cached geometry and
 * draws everything directly in OnRender. It reports the drawn rectangle as its Perimeter, supports
 * segment alignment and the general-purpose flag, and is created in the general object display
 * mode.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection
{
    /// <summary>
    /// Место стоянки противопожарного поезда. ЭЛ13э, пункт 2,17.
    /// </summary>
    class ПротивопожарныйПоезд : RibItemTemplateBase
    {
        #region CreateIcon

        public override double Scale => 1.512;

        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == BRASAREX.WelmeRen.Common.RibItemTemplateBase.IsAlignedAlongSegmentProperty)
                return true;
            if (propertyName == BRASAREX.WelmeRen.Common.RibItemTemplateBase.IsGeneralPurposeProperty)
                return true;
            return base.HasPropertyEnabled(propertyName);
        }

        public override void OnRender(DrawingContext ctx)
        {
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Red), 1);

            ctx.DrawRectangle(Brushes.White, pen, new Rect(-15, -10, 30, 20));
            // The horizontal line runs the full width at y=0 and the vertical one the full height
            // at x=0, so they cross at the anchor.
            ctx.DrawLine(pen, new Point(-15, 0), new Point(15, 0));
            ctx.DrawLine(pen, new Point(0, -10), new Point(0, 10));
        }

        #endregion

        /// <summary>
        /// Returns a new default instance; this class declares no instance fields to carry over.
        /// </summary>
        public override IRibItemTemplate Copy()
        {
            return new ПротивопожарныйПоезд();
        }

        public override int Code => 117;

        public override Rect Perimeter()
        {
            return new Rect(-15, -10, 30, 20);
        }

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Firefighting train" : "Место стоянки противопожарного поезда";

        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);

        public override Guid? CreationModeId => GeneralObjectDisplayModeId;

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/firefighting_train_16.png", UriKind.RelativeOrAbsolute);
    }
}
