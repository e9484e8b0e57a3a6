/*
 * Defines the red map symbol for a foam nozzle: a thick stem with an end tick, a solid arrowhead
 * at the stem's end, and two small white circles with diagonal crosses ahead of the tip. The
 * static constructor builds the arrowhead geometry and obtains a thick and a thin pen. OnRender
 * uses the thick pen for the stem and the thin one for the circles and crosses. Like the other
 * nozzle symbols here, it reports Scale 3.024. Its remaining members give the base template the
 * code, bilingual name, category, creation mode and icon.
 */
using System;
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    class СтволПожарныйПенный : RibItemTemplateBase
    {
        #region Private Constant Fields
        static StreamGeometry ArrowGeometry;
        #endregion
        #region Public Constant Fields
        /// <summary>
        /// Местоположение стрелки Х
        /// </summary>
        public const double ArrowLocationX = 2;
        #endregion
        #region Constructors
        static Pen ThickPen;
        static Pen ThinPen;
        static СтволПожарныйПенный()
        {
            ArrowGeometry = new StreamGeometry();
            // The stem lines use the 1-unit pen; the circles and crosses use the 0.5-unit one.
            ThickPen = IoC.RenderCache.Pen(Brushes.Red, 1);
            ThinPen = IoC.RenderCache.Pen(Brushes.Red, 0.5);
            using (var ctx = ArrowGeometry.Open())
            {
                // Closed, filled triangle: base from (2,-2.5) to (2,2.5), tip at (6,0).
                ctx.BeginFigure(new Point(ArrowLocationX, -2.5), true, true);
                ctx.LineTo(new Point(ArrowLocationX + 4, 0), true, false);
                ctx.LineTo(new Point(ArrowLocationX, 2.5), true, false);
            }
            ArrowGeometry.Freeze();

            ThickPen.Freeze();
        }
        #endregion
        #region Public Methods

        #region SnapLineProvider Overrides
        public override double Scale
        {
            get
            {
                // Twice the 1.512 returned by the non-nozzle symbols in these files.
                return 3.024;
            }
        }
        #endregion
        #region RibItemTemplateBase Overrides
        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override IRibItemTemplate Copy()
        {
            return new СтволПожарныйПенный();
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override int Code
        {
            get { return 168; }
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override string OriginalDisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Foam nozzle" : "Ствол пожарный пенный лафетный";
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
            if (propertyName == IsGeneralPurposeProperty)
                return true;
            return base.HasPropertyEnabled(propertyName);
        }

        public override Rect Perimeter()
        {
            // Wide enough for the stem's end tick at x = -14 and the second circle's edge at 14.5;
            // 20 high around a drawing that stays within ±2.5.
            return new Rect(-15, -10, 30, 20);
        }


        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");
            // The stem runs from the tick at x = -14 to the arrowhead base at x = ArrowLocationX.
            ctx.DrawLine(ThickPen, new Point(-14, 0), new Point(2, 0));//stem
            ctx.DrawLine(ThickPen, new Point(-14, 2), new Point(-14, -2));

            // The pen is null, so the arrowhead is only filled, with no outline to widen it.
            ctx.DrawGeometry(Brushes.Red, null, ArrowGeometry);
            // The circles are drawn before the crosses so their white fill does not hide the
            // crosses.
            ctx.DrawEllipse(Brushes.White, ThinPen, new Point(9, 0), 1.5, 1.5);
            ctx.DrawEllipse(Brushes.White, ThinPen, new Point(13, 0), 1.5, 1.5);
            // Each cross arm reaches 1 unit along both axes, about 1.41 from the centre, which
            // stays inside the 1.5 radius. These two lines cross the circle at x = 9; the next two
            // cross the one at 13.
            ctx.DrawLine(ThinPen, new Point(8, 1), new Point(10, -1));
            ctx.DrawLine(ThinPen, new Point(8, -1), new Point(10, 1));
            ctx.DrawLine(ThinPen, new Point(12, 1), new Point(14, -1));
            ctx.DrawLine(ThinPen, new Point(12, -1), new Point(14, 1));
        }
        #endregion
        #endregion
    }
}
