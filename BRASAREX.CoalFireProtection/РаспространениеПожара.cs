/*
 * Defines the red map symbol for fire spread: four lines crossing at the origin form an
 * eight-spoke star of radius 8. The pen is created and frozen once in a static constructor placed
 * after the instance members, and OnRender draws every spoke with it. The other members supply the
 * fixed code, bilingual name, category, creation mode and icon read by the base template.
 */
using System;
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    /// <summary>
    /// Распространение пожара.
    /// </summary>
    class РаспространениеПожара : RibItemTemplateBase
    {
        #region Private Constant Fields
        private static Pen Pen;
        #endregion

        #region Public Constant Fields
        /// <summary>
        /// Радиус
        /// </summary>
        public const double Radius = 8;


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
            return new РаспространениеПожара();
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override int Code
        {
            // Identifier 173, distinct from the codes of the other symbols here.
            get { return 173; }
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override string OriginalDisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Fire spread" : "Распространение пожара";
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
            // Only the general-purpose flag is switched on here; all other property names get the
            // base answer.
            if (propertyName == IsGeneralPurposeProperty)
                return true;
            return base.HasPropertyEnabled(propertyName);
        }

        public override Rect Perimeter()
        {
            // A 20 by 20 box around the origin, leaving a 2-unit margin beyond the spokes' reach
            // of 8.
            return new Rect(-10, -10, 20, 20);
        }
        static РаспространениеПожара()
        {
            Pen = IoC.RenderCache.Pen(Brushes.Red, 1);
            // Freezing the pen makes it read-only, so the one static instance can be shared across
            // every symbol and render.
            Pen.Freeze();
        }


        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");
            
            
            // Horizontal and vertical spokes, each 16 long and centred on the origin.
            ctx.DrawLine(Pen, new Point(-8, 0), new Point(8, 0));
            ctx.DrawLine(Pen, new Point(0, -8), new Point(0, 8));
            // Both equal about 0.7071 at 45 degrees, so 8 * sin and 8 * cos are about 5.657. Each
            // diagonal end therefore lies 8 from the origin, like the straight spokes.
            var sin = Math.Sin(Math.PI / 4);
            var cos = Math.Cos(Math.PI / 4);
            // Diagonal from the lower left (-5.657, 5.657) to the upper right (5.657, -5.657),
            // since y grows downward in WPF; the next line draws the other diagonal.
            ctx.DrawLine(Pen, new Point(-8 * sin, 8 * cos), new Point(8 * sin, -8 * cos));
            ctx.DrawLine(Pen, new Point(-8 * sin, -8 * cos), new Point(8 * sin, 8 * cos));
        }
        #endregion
        #endregion
    }
}
