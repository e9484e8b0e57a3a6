/*
 * Defines the map symbol for blast wave spread: a black Z-shaped polyline that ends in a filled
 * arrowhead pointing right along its bottom stroke. The static constructor builds both geometries
 * once and freezes them with the pen. Every instance then draws the same shared objects in
 * OnRender. The remaining properties give the base template the fixed code, bilingual name,
 * category, creation mode and rendering-based icon.
 */
using System;
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    /// <summary>
    /// Распространение взрывной волны.
    /// </summary>
    class РаспространениеВзрывнойВолны : RibItemTemplateBase
    {
        #region Private Constant Fields
        private static Pen Pen;
        /// <summary>
        /// Open, unfilled polyline (-10,-10) → (Size,-10) → (-10,Size) → (ArrowWidth,Size): the top
        /// edge, then a diagonal back to the lower left, then a bottom stroke that stops where the
        /// arrowhead's base begins.
        /// </summary>
        private static StreamGeometry FigureGeometry;
        /// <summary>
        /// Closed, filled triangle whose base lies on x = ArrowWidth, from y = Size - ArrowWidth to
        /// Size + ArrowWidth (8 to 12), with its tip at (Size, Size) = (10, 10).
        /// </summary>
        private static StreamGeometry ArrowGeometry;
        #endregion

        #region Constructors
        static РаспространениеВзрывнойВолны()
        {
            Pen = IoC.RenderCache.Pen(Brushes.Black, 1.0);

            FigureGeometry = new StreamGeometry();
            ArrowGeometry = new StreamGeometry();

            using (var ctx = FigureGeometry.Open())
            {
                ctx.BeginFigure(new Point(-10, -10), false, false);
                ctx.LineTo(new Point(Size, -10), true, false);
                ctx.LineTo(new Point(-10, Size), true, false);
                // The stroke ends at x = ArrowWidth, the midpoint of ArrowGeometry's base, so the
                // line and the arrowhead meet without a gap.
                ctx.LineTo(new Point(ArrowWidth, Size), true, false);
            }
            // Freezing makes the geometry read-only, which lets the one static instance be shared
            // by every symbol and used from any thread.
            FigureGeometry.Freeze();

            using (var ctx = ArrowGeometry.Open())
            {
                // Both flags are true: the triangle is filled and closed back to this start point,
                // giving the tip at (10,10) a solid head.
                ctx.BeginFigure(new Point(ArrowWidth, Size - ArrowWidth), true, true);
                ctx.LineTo(new Point(Size, Size), true, false);
                ctx.LineTo(new Point(ArrowWidth, Size + ArrowWidth), true, false);
            }
            ArrowGeometry.Freeze();

            Pen.Freeze();
        }
        #endregion

        #region Public Constant Fields
        /// <summary>
        /// Размер
        /// </summary>
        public const double Size = 10;
        /// <summary>
        /// Ширина стрелки
        /// </summary>
        public const double ArrowWidth = 2;

        /// <summary>
        /// Длина стрелки
        /// </summary>
        public const double ArrowLength = Size - 2;

        #endregion

        #region Public Methods

        #region SnapLineProvider Overrides
        public override double Scale
        {
            get
            {
                // Fixed value shared by the non-nozzle symbols in these files; the nozzle symbols
                // return twice this, 3.024.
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
            return new РаспространениеВзрывнойВолны();
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override int Code
        {
            // Numeric identifier of this symbol type; each class in these files returns a
            // different code.
            get { return 175; }
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override string OriginalDisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Blast wave spread" : "Распространение взрывной волны";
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
            // This symbol and the fire hose are the only ones here that also enable alignment
            // along a segment; any other name falls through to the base rule.
            if (propertyName == IsGeneralPurposeProperty || propertyName == IsAlignedAlongSegmentProperty)
                return true;
            return base.HasPropertyEnabled(propertyName);
        }

        public override Rect Perimeter()
        {
            // A 30 by 30 box centred on the origin, wider than the drawing: the figure spans
            // -10..10 and the arrowhead reaches y = 12.
            return new Rect(-15, -15, 30, 30);
        }


        public override void OnRender(DrawingContext ctx)
        {
            // A null context is rejected up front instead of failing inside the first draw call.
            if (ctx == null)
                throw new ArgumentNullException("ctx");
            ctx.DrawGeometry(null, Pen, FigureGeometry);
            // Drawn second so the black-filled arrowhead sits on top of the polyline's end.
            ctx.DrawGeometry(Brushes.Black, Pen, ArrowGeometry);
        }
        #endregion
        #endregion
    }
}
