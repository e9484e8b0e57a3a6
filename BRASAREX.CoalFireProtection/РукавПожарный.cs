/*
 * Defines the red map symbol for a pressure fire hose, drawn as a wave of four half circles along
 * the x axis from -15 to 15. The static constructor builds and freezes the wave geometry and the
 * pen once, and OnRender strokes that shared geometry without a fill. The other members give the
 * base template the fixed code, bilingual name, category, creation mode and icon. This is one of
 * the two symbols here that can be aligned along a segment.
 */
using System;
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    /// <summary>
    /// Рукав пожарный напорный.
    /// </summary>
    class РукавПожарный : RibItemTemplateBase
    {
        #region Private Constant Fields
        /// <summary>
        /// Public but frozen in the static constructor, so it can be read and drawn, but any
        /// attempt to change its figures throws.
        /// </summary>
        public static StreamGeometry Geometry;
        static Pen Pen;
        
        #endregion

        #region Constructors
        static РукавПожарный()
        {
            Geometry = new StreamGeometry();
            Pen = IoC.RenderCache.Pen(Brushes.Red, 1);
            using (var ctx = Geometry.Open())
            {
                // Unfilled, open figure: the hose is only a stroked curve.
                ctx.BeginFigure(new Point(-15, 0), false, false);
                // Each arc covers a 7.5-unit chord with radius 3.75, exactly half the chord, so it
                // is a half circle. Because the arc is circular, the 180 rotation argument has no
                // visible effect.
                ctx.ArcTo(new Point(-7.5, 0), new Size(3.75, 3.75), 180, true, SweepDirection.Clockwise, true, true);
                // Alternating Clockwise and Counterclockwise flips each half circle to the other
                // side of the axis. With y growing downward, the first arc bulges up to y = -3.75,
                // the second down to 3.75, and so on.
                ctx.ArcTo(new Point(0, 0), new Size(3.75, 3.75), 180, true, SweepDirection.Counterclockwise, true, true);
                ctx.ArcTo(new Point(7.5, 0), new Size(3.75, 3.75), 180, true, SweepDirection.Clockwise, true, true);
                ctx.ArcTo(new Point(15, 0), new Size(3.75, 3.75), 180, true, SweepDirection.Counterclockwise, true, true);
            }
            Geometry.Freeze();

            Pen.Freeze();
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
            return new РукавПожарный();
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override int Code
        {
            get { return 159; }
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override string OriginalDisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Fire hose" : "Рукав пожарный напорный";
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
            // Alignment along a segment is enabled here in addition to the general-purpose flag;
            // other names go to the base rule.
            if (propertyName == IsAlignedAlongSegmentProperty)
                return true;
            if (propertyName == IsGeneralPurposeProperty)
                return true;
            return base.HasPropertyEnabled(propertyName);
        }

        public override Rect Perimeter()
        {
            // Horizontally the box matches the wave's ends at ±15; vertically it leaves room well
            // beyond the wave's ±3.75 height.
            return new Rect(-15, -10, 30, 20);
        }


        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");
            // The brush is null, so the open wave is stroked only and never filled.
            ctx.DrawGeometry(null, Pen, Geometry);
        }
        #endregion
        #endregion
    }
}
