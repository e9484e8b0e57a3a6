/*
 * Defines the red map symbol for a spray nozzle: a stem with an end tick, a solid arrowhead where
 * the stem ends, and two solid red dots ahead of the tip. The static constructor builds and
 * freezes the arrowhead geometry and the pen once. OnRender uses them for the stem, tick and head,
 * and draws the dots with fill only. Its stem and arrow layout match the foam nozzle symbol, but
 * its dots are filled red rather than white circles with crosses. It reports Scale 3.024 like the
 * other nozzles.
 */
using System;
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    class СтволПожарныйРаспылитель : RibItemTemplateBase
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
        static Pen Pen;
        static СтволПожарныйРаспылитель()
        {
            ArrowGeometry = new StreamGeometry();
            Pen = IoC.RenderCache.Pen(Brushes.Red, 1);
            using (var ctx = ArrowGeometry.Open())
            {
                // Triangle from (2,-2.5) through the tip (6,0) to (2,2.5), closed and filled.
                ctx.BeginFigure(new Point(ArrowLocationX, -2.5), true, true);
                ctx.LineTo(new Point(ArrowLocationX + 4, 0), true, false);
                ctx.LineTo(new Point(ArrowLocationX, 2.5), true, false);
            }
            ArrowGeometry.Freeze();

            Pen.Freeze();
        }
        #endregion

        #region Public Methods

        #region SnapLineProvider Overrides
        public override double Scale
        {
            get
            {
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
            return new СтволПожарныйРаспылитель();
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override int Code
        {
            get { return 167; }
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override string OriginalDisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Spray nozzle" : "Ствол пожарный распылитель";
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
            // Covers the tick at x = -14 and the second dot's edge at 14.5, with vertical room to
            // spare around ±2.5.
            return new Rect(-15, -10, 30, 20);
        }


        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");
            // The stem runs from the tick at -14 to the arrowhead base at 2.
            ctx.DrawLine(Pen, new Point(-14, 0), new Point(2, 0));
            ctx.DrawLine(Pen, new Point(-14, 2), new Point(-14, -2));

            // Fill only, with no outline.
            ctx.DrawGeometry(Brushes.Red, null, ArrowGeometry);

            // The dot at x = 9 spans 7.5..10.5, leaving 1.5 units after the tip at 6; the one at
            // 13 spans 11.5..14.5, 1 unit further on. With no pen, each is a solid red disc.
            ctx.DrawEllipse(Brushes.Red, null, new Point(9, 0), 1.5, 1.5);
            ctx.DrawEllipse(Brushes.Red, null, new Point(13, 0), 1.5, 1.5);
        }
        #endregion
        #endregion
    }
}
