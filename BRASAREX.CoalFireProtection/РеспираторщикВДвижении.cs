/*
 * Defines the black map symbol for a moving rescuer: a ring of two concentric circles centred left
 * of the origin, with an arrow leaving its right edge. The static constructor builds the arrow
 * geometry once and obtains the pen. OnRender then draws the outer circle, the inner circle and
 * the shared arrow in that order. The remaining members report the fixed code, bilingual name,
 * category, creation mode and icon to the base template.
 */
using System;
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    /// <summary>
    /// Респираторщик в движении.
    /// </summary>
    class РеспираторщикВДвижении : RibItemTemplateBase
    {
        #region Private Constant Fields
        private static Pen Pen;
        /// <summary>
        /// A stem from (5,0) to (12,0), then a triangular head from x = 12 to the tip at (15,0), 2
        /// units high on each side of the axis.
        /// </summary>
        private static StreamGeometry ArrowGeometry;
        #endregion

        #region Constructors
        static РеспираторщикВДвижении()
        {
            Pen = IoC.RenderCache.Pen(Brushes.Black, 1.0);

            ArrowGeometry = new StreamGeometry();
            using (var ctx = ArrowGeometry.Open())
            {
                // Starts at x = 5, exactly the right edge of the outer circle drawn in OnRender
                // (centre -5, radius 10), so the arrow leaves the ring without a gap.
                ctx.BeginFigure(new Point(5, 0), true, true);
                ctx.LineTo(new Point(12, 0), true, false);
                ctx.LineTo(new Point(12, -2), true, false);
                ctx.LineTo(new Point(15, 0), true, false);
                ctx.LineTo(new Point(12, 2), true, false);
                // Returning to (12,0) before the figure closes back to (5,0) keeps the stem a
                // single line of zero area, so the fill only covers the triangular head.
                ctx.LineTo(new Point(12, 0), true, false);
            }
            ArrowGeometry.Freeze();
        }
        #endregion
        #region Public Methods

        #region SnapLineProvider Overrides
        public override double Scale
        {
            get
            {
                return 1.512;
            }
        }
        #endregion
        #region RibItemTemplateBase Overrides
        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override IRibItemTemplate Copy()
        {
            return new РеспираторщикВДвижении();
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override int Code
        {
            get { return 187; }
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override string OriginalDisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Moving rescuer" : "Респираторщик в движении";
            }
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override string CategoryName
        {
            get { return IoC.Language.Text(CoalFireProtectionText.FireProtectionId); }
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override Guid? CreationModeId
        {
            get { return GeneralObjectDisplayModeId; }
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override ImageSource IconSource
        {
            get
            {
                return CreateIconFromRendering();
            }
        }

        /// <summary>
        /// См. описание базового метода
        /// </summary>
        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == IsGeneralPurposeProperty )
                return true;
            return base.HasPropertyEnabled(propertyName);
        }

        public override Rect Perimeter()
        {
            // Horizontally the box fits exactly: the outer circle reaches x = -15 and the arrow
            // tip reaches x = 15. Vertically the drawing uses only -10..10.
            return new Rect(-15, -15, 30, 30);
        }


        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");
            // The outer circle spans x -15..5 and y -10..10; its white fill gives the ring an
            // opaque interior.
            ctx.DrawEllipse(Brushes.White, Pen, new Point(-5, 0), 10, 10);
            // The radius-5 circle is drawn after the outer one, so its outline lands on top of the
            // white fill.
            ctx.DrawEllipse(Brushes.White, Pen, new Point(-5, 0), 5, 5);
            // The arrow comes last so that neither filled circle covers it.
            ctx.DrawGeometry(Brushes.Black, Pen, ArrowGeometry);
        }
        #endregion
        #endregion
    }
}
