/*
 * Template for the parking place of a firefighting vehicle: a red-outlined white 30×20 rectangle
 * with two stroked letter shapes inside, matching the ПМ in the class summary. Both letters are
 * frozen static geometries built once per type and drawn with no fill. Perimeter returns the same
 * rectangle as the drawn frame, and the item has fixed code 111. It supports segment alignment and
 * the general-purpose flag, and is created in the general object display mode.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection
{
    /// <summary>
    /// Место стоянки противопожарной автомашины (ПМ).
    /// </summary>
    class ПротивопожарныйАвтопоезд : RibItemTemplateBase
    {
        #region CreateIcon
        static readonly StreamGeometry PLetterGeometry;
        static readonly StreamGeometry MLetterGeometry;

        static ПротивопожарныйАвтопоезд()
        {
            PLetterGeometry = new StreamGeometry();
            MLetterGeometry = new StreamGeometry();
            using (var contextP = PLetterGeometry.Open())
            {
                // Open, unfilled path that runs up x=-9, across to x=-3 at y=-5 and back down,
                // forming the П in the left half of the frame.
                contextP.BeginFigure(new Point(-9, +5), false, false);
                contextP.LineTo(new Point(-9, -5), true, false);
                contextP.LineTo(new Point(-3, -5), true, false);
                contextP.LineTo(new Point(-3, +5), true, false);
            }
            using (var contextM = MLetterGeometry.Open())
            {
                // Four stroked segments: up from (1,5), down to the middle point (5,0), up again,
                // then down at x=9, forming the М in the right half.
                contextM.BeginFigure(new Point(1, +5), false, false);
                contextM.LineTo(new Point(1, -5), true, false);
                contextM.LineTo(new Point(5, +0), true, false);
                contextM.LineTo(new Point(9, -5), true, false);
                contextM.LineTo(new Point(9, +5), true, false);
            }
            PLetterGeometry.Freeze();
            MLetterGeometry.Freeze();
        }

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

            // The letters occupy x -9..9 and y -5..5, inside the frame's -15..15 by -10..10.
            ctx.DrawRectangle(Brushes.White, pen, new Rect(-15, -10, 30, 20));
            ctx.DrawGeometry(null, pen, PLetterGeometry);
            ctx.DrawGeometry(null, pen, MLetterGeometry);
        }

        #endregion

        public override IRibItemTemplate Copy()
        {
            return new ПротивопожарныйАвтопоезд();
        }

        public override int Code => 111;

        /// <summary>
        /// Matches the rectangle drawn in OnRender.
        /// </summary>
        public override Rect Perimeter()
        {
            return new Rect(-15, -10, 30, 20);
        }

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Fire engine" : "Место стоянки противопожарной автомашины, автопоезда";

        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);

        public override Guid? CreationModeId => GeneralObjectDisplayModeId;

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/pm.png", UriKind.RelativeOrAbsolute);
    }
}
