/*
 * Defines the red map symbol for a fire hose rolled into a coil: three concentric circles plus a
 * half-circle arc that starts on the outer ring and swings out to the right. The static
 * constructor builds and freezes the arc geometry and the pen once. OnRender draws the circles
 * from largest to smallest, then strokes the arc on top. The rest of the members give the base
 * template its fixed code, bilingual name, category, creation mode and icon.
 */
using System;
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    /// <summary>
    /// Рукав пожарный напорный, уложенный в скатку.
    /// </summary>
    class РукавПожарныйСкатка : RibItemTemplateBase
    {
        #region Private Constant Fields
        /// <summary>
        /// Public and frozen after construction, so it can be shared and drawn, but any attempt to
        /// modify it throws.
        /// </summary>
        public static StreamGeometry HoseGeometry;
        static Pen Pen;
        
        #endregion

        #region Constructors
        static РукавПожарныйСкатка()
        {
            HoseGeometry = new StreamGeometry();
            Pen = IoC.RenderCache.Pen(Brushes.Red, 1);
            using (var ctx = HoseGeometry.Open())
            {
                //to the hose
                ctx.BeginFigure(new Point(-7.5, 0), false, false);
                // The chord from -7.5 to 12.5 is 20 long and the radius is 10, so the arc is a
                // half circle centred at (2.5, 0). Clockwise with y downward takes it over the top
                // to y = -10.
                ctx.ArcTo(new Point(12.5, 0), new Size(10, 10), 180, false, SweepDirection.Clockwise, true, true);
           }
            HoseGeometry.Freeze();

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
            // The class keeps only static state, so a fresh instance is a full copy of everything
            // this class defines.
            return new РукавПожарныйСкатка();
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override int Code
        {
            get { return 158; }
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override string OriginalDisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Fire hose roll" : "Рукав пожарный напорный, уложенный в скатку";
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
            // Only the general-purpose flag is enabled; every other name follows the base rule.
            if (propertyName == IsGeneralPurposeProperty)
                return true;
            return base.HasPropertyEnabled(propertyName);
        }

        public override Rect Perimeter()
        {
            return new Rect(-10, -10, 20, 20);
        }


        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");
            // The radius-7.5 circle is drawn first. Each smaller white-filled circle then covers
            // the inside of the larger one, leaving three visible rings.
            ctx.DrawEllipse(Brushes.White, Pen, new Point(), 7.5, 7.5);
            ctx.DrawEllipse(Brushes.White, Pen, new Point(), 5, 5);
            ctx.DrawEllipse(Brushes.White, Pen, new Point(), 2.5, 2.5);
            // Drawn last with no fill, so the arc crosses over the rings instead of being hidden
            // by their white interiors.
            ctx.DrawGeometry(null, Pen, HoseGeometry);
        }
        #endregion
        #endregion
    }
}
